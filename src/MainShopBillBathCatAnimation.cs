/*
 * Loops three sprite animations on children of BigJumpObject by swapping each SpriteRenderer's
 * sprite through frames fetched by name from spriteManager. OnEnable finds the renderers, calls
 * TaskAllClear, then starts each loop. Every loop sets its first frame at once, registers wait
 * tasks that set the later frames, and ends with a task that calls the same method again, so it
 * keeps cycling. The three loops share only spriteManager and the renderer fields, and register
 * their tasks under separate names.
 */
using UnityEngine;
using com.dornetro.unityLibraries;

public class MainShopBillBathCatAnimation: L2_MonoBehaviour {

    /// <summary>
    /// Every frame goes through GetSprite, so each name built below must exist in this manager.
    /// </summary>
    public SpriteManager spriteManager;
    
    SpriteRenderer bigCatSR;
    SpriteRenderer miniCatSR;
    SpriteRenderer kirakiraSR;
    
    /// <summary>
    /// The renderers are looked up again on each enable. If a path is missing, Find returns null
    /// and GetComponent then throws, before any loop has started.
    /// </summary>
    void OnEnable() {
        
    	bigCatSR = transform.Find("BigJumpObject/BigCat").GetComponent<SpriteRenderer>();
        miniCatSR = transform.Find("BigJumpObject/MiniCat").GetComponent<SpriteRenderer>();
        kirakiraSR = transform.Find("BigJumpObject/Kirakira").GetComponent<SpriteRenderer>();
        
        // This runs before any of the three loops registers a task.
        TaskAllClear();
        
        SetBigCatAnimation();
        SetMiniCatAnimation();
        SetKirakiraAnimation();
    }
    
    /// <summary>
    /// The tasks here are registered under "SetDebuCatAnimation", not under this method's name.
    /// </summary>
    void SetBigCatAnimation(){
        
        // The first frame is set at once. If the tasks run as consecutive steps, frames 2 to 6
        // follow 0.4 s apart: frame 2 at 0.4 s and frame 6 at 2.0 s.
        bigCatSR.sprite = spriteManager.GetSprite("BillBath_BigCat_1");
        
        AddWaitTask("SetDebuCatAnimation", 0.4f, null, () =>{
        	bigCatSR.sprite = spriteManager.GetSprite("BillBath_BigCat_2");
        });
        AddWaitTask("SetDebuCatAnimation", 0.4f, null, () =>{
        	bigCatSR.sprite = spriteManager.GetSprite("BillBath_BigCat_3");
        });
        AddWaitTask("SetDebuCatAnimation", 0.4f, null, () =>{
        	bigCatSR.sprite = spriteManager.GetSprite("BillBath_BigCat_4");
        });
        AddWaitTask("SetDebuCatAnimation", 0.4f, null, () =>{
        	bigCatSR.sprite = spriteManager.GetSprite("BillBath_BigCat_5");
        });
        AddWaitTask("SetDebuCatAnimation", 0.4f, null, () =>{
        	bigCatSR.sprite = spriteManager.GetSprite("BillBath_BigCat_6");
        });
        // Frame 6 is held for 3.0 s. The call then puts frame 1 back, so a full cycle takes 5 ×
        // 0.4 + 3.0 = 5.0 s.
        AddWaitTask("SetDebuCatAnimation", 3.00f, null, () =>{
        	SetBigCatAnimation();
        });
    }
    
    void SetMiniCatAnimation(){
        miniCatSR.sprite = spriteManager.GetSprite("BillBath_MiniCat_1");
        
        // Six 0.1 s steps run through frames 2 to 6 and back to 1, which takes 0.6 s in all.
        AddWaitTask("SetMiniCatAnimation", 0.1f, null, () =>{
            miniCatSR.sprite = spriteManager.GetSprite("BillBath_MiniCat_2");
        });
        AddWaitTask("SetMiniCatAnimation", 0.1f, null, () =>{
            miniCatSR.sprite = spriteManager.GetSprite("BillBath_MiniCat_3");
        });
        AddWaitTask("SetMiniCatAnimation", 0.1f, null, () =>{
            miniCatSR.sprite = spriteManager.GetSprite("BillBath_MiniCat_4");
        });
        AddWaitTask("SetMiniCatAnimation", 0.1f, null, () =>{
            miniCatSR.sprite = spriteManager.GetSprite("BillBath_MiniCat_5");
        });
        AddWaitTask("SetMiniCatAnimation", 0.1f, null, () =>{
            miniCatSR.sprite = spriteManager.GetSprite("BillBath_MiniCat_6");
        });
        AddWaitTask("SetMiniCatAnimation", 0.1f, null, () =>{
            miniCatSR.sprite = spriteManager.GetSprite("BillBath_MiniCat_1");
        });
        // The pause is drawn anew on each cycle and may be 0, so cycles can run back to back. The
        // restart sets frame 1 again, which is already showing.
        AddWaitTask("SetMiniCatAnimation", Random.Range(0.0f, 2.0f), null, () =>{
            SetMiniCatAnimation();
        });
    }
    
    void SetKirakiraAnimation(){
        kirakiraSR.sprite = spriteManager.GetSprite("Kirakira_1");
        
        // Six frames at 0.2 s each give a steady 1.2 s cycle with no random pause.
        AddWaitTask("SetKirakiraAnimation", 0.2f, null, () =>{
            kirakiraSR.sprite = spriteManager.GetSprite("Kirakira_2");
        });
        AddWaitTask("SetKirakiraAnimation", 0.2f, null, () =>{
            kirakiraSR.sprite = spriteManager.GetSprite("Kirakira_3");
        });
        AddWaitTask("SetKirakiraAnimation", 0.2f, null, () =>{
            kirakiraSR.sprite = spriteManager.GetSprite("Kirakira_4");
        });
        AddWaitTask("SetKirakiraAnimation", 0.2f, null, () =>{
            kirakiraSR.sprite = spriteManager.GetSprite("Kirakira_5");
        });
        AddWaitTask("SetKirakiraAnimation", 0.2f, null, () =>{
            kirakiraSR.sprite = spriteManager.GetSprite("Kirakira_6");
        });
        // This task sits 0.2 s after frame 6, so frame 6 is held as long as the other frames
        // before frame 1 returns.
        AddWaitTask("SetKirakiraAnimation", 0.2f, null, () =>{
            SetKirakiraAnimation();
        });
    }
}
