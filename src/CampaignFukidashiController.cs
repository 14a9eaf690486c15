/*
 * Loops a small vertical bob on the "Image" child. Two linear tasks under one name move its local
 * y, passing 0 and 5 in opposite order, and the last task's completion calls SetAnimation again.
 */
using UnityEngine;
using com.dornetro.unityLibraries.L2;
using com.dornetro.unityLibraries;

public class CampaignFukidashiController : L2_MonoBehaviour
{

    Transform imageTF;

    void OnEnable()
    {
        imageTF = transform.Find("Image");
        TaskAllClear();
        SetAnimation();
    }

    void SetAnimation()
    {
        AddAnimationTask("Animation",1f,0f,0f,0f,5f,Easing.Linear,null,null,(float r) =>{
            imageTF.localPosition = new Vector3(0f,r,0f);
        },null);

        AddAnimationTask("Animation",1f,0f,0f,5f,0f,Easing.Linear,null,null,(float r) =>{
            imageTF.localPosition = new Vector3(0f,r,0f);
        },() =>
        {
            SetAnimation();
        });
    }
}
