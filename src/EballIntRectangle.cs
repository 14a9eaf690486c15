/*
 * Initializes the rectangle ad component on the same GameObject with a status-logging callback,
 * logs whether it can be displayed, and shows it when the button is pressed.
 */
using UnityEngine;
using System;

public class EballIntRectangle : MonoBehaviour
{

    public EballIntRectangleViewObject rectangleView;

    void Start()
    {
        // GetComponent returns null if the component is missing on this GameObject, and the Init
        // call below would then throw.
        rectangleView = GetComponent<EballIntRectangleViewObject>();

        rectangleView.Init(new Action<string>((string msg) =>
        {
            if (msg.Equals("0"))
            {
                Debug.Log("IntRectangleDidFailReceiveAd");
            }
            else if (msg.Equals("1"))
            {
                Debug.Log("IntRectangleDidFinishLoad");
            }
            else
            {
                Debug.Log("IntRectangleDidReceiveAd");
            }
        }),5);

        bool isCanDisplay = rectangleView.CanDisplayed();
        if (isCanDisplay)
            Debug.Log("can Displayed");
        else
            Debug.Log("can't Displayed");
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(20, 20, 100, 50), "show Ad"))
        {
            rectangleView.Show();
        }
    }
}
