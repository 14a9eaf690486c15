/*
 * Animates a group of cats on children of BigJumpObject, each part running its own looping
 * sequence of sprites. OnEnable resolves nineteen renderers, calls TaskAllClear, then starts
 * eighteen loops. Cat_2 has no loop of its own and is driven by the Cat_1 loop. Each loop sets
 * frame 1 at once and waits a random time. It then steps through numbered frames and registers a
 * final task that calls itself again, so each part repeats on its own timing. The random waits are
 * drawn again on every pass, which keeps the parts from staying in step.
 */
using UnityEngine;
using com.dornetro.unityLibraries;

public class MainShopNekoKanCatAnimation: L2_MonoBehaviour {

    public SpriteManager spriteManager;
    
    /// <summary>
    /// The two fields that end in Body and Tail for the same number hold separate renderers. Each
    /// of them gets its own loop, so body and tail run independently.
    /// </summary>
    SpriteRenderer Cat_1;
    SpriteRenderer Cat_2;
    SpriteRenderer Cat_3Body;
    SpriteRenderer Cat_3Tail;
    SpriteRenderer Cat_4Eye;
    SpriteRenderer Cat_4Tail;
    SpriteRenderer Cat_5Tail;
    SpriteRenderer Cat_6Tail;
    SpriteRenderer Cat_7;
    SpriteRenderer Cat_8Body;
    SpriteRenderer Cat_8Tail;
    SpriteRenderer Cat_9Body;
    SpriteRenderer Cat_9Tail;
    SpriteRenderer Cat_10Body;
    SpriteRenderer Cat_10Tail;
    SpriteRenderer Cat_11Tail;
    SpriteRenderer Cat_12Body;
    SpriteRenderer Cat_12Tail;
    SpriteRenderer Cat_13Tail;
    
    void OnEnable() {
        
    	// Most tails are children of a Body object, and several of those Body objects are not
    	// stored themselves. For Cat_8, body and tail are siblings under Cat_8Obj. Any change to
    	// these paths in the scene must be mirrored here, or GetComponent is called on null.
    	Cat_1 = transform.Find("BigJumpObject/Cat_1").GetComponent<SpriteRenderer>();
        Cat_2 = transform.Find("BigJumpObject/Cat_2").GetComponent<SpriteRenderer>();
        Cat_3Body = transform.Find("BigJumpObject/Cat_3Body").GetComponent<SpriteRenderer>();
        Cat_3Tail = transform.Find("BigJumpObject/Cat_3Body/Cat_3Tail").GetComponent<SpriteRenderer>();
        Cat_4Eye = transform.Find("BigJumpObject/Cat_4Body/Cat_4Eye").GetComponent<SpriteRenderer>();
        Cat_4Tail = transform.Find("BigJumpObject/Cat_4Body/Cat_4Tail").GetComponent<SpriteRenderer>();
        Cat_5Tail = transform.Find("BigJumpObject/Cat_5Body/Cat_5Tail").GetComponent<SpriteRenderer>();
        Cat_6Tail = transform.Find("BigJumpObject/Cat_6Body/Cat_6Tail").GetComponent<SpriteRenderer>();
        Cat_7 = transform.Find("BigJumpObject/Cat_7").GetComponent<SpriteRenderer>();
        Cat_8Body = transform.Find("BigJumpObject/Cat_8Obj/Cat_8Body").GetComponent<SpriteRenderer>();
        Cat_8Tail = transform.Find("BigJumpObject/Cat_8Obj/Cat_8Tail").GetComponent<SpriteRenderer>();
        Cat_9Body = transform.Find("BigJumpObject/Cat_9Body").GetComponent<SpriteRenderer>();
        Cat_9Tail = transform.Find("BigJumpObject/Cat_9Body/Cat_9Tail").GetComponent<SpriteRenderer>();
        Cat_10Body = transform.Find("BigJumpObject/Cat_10Body").GetComponent<SpriteRenderer>();
        Cat_10Tail = transform.Find("BigJumpObject/Cat_10Body/Cat_10Tail").GetComponent<SpriteRenderer>();
        Cat_11Tail = transform.Find("BigJumpObject/Cat_11Body/Cat_11Tail").GetComponent<SpriteRenderer>();
        Cat_12Body = transform.Find("BigJumpObject/Cat_12Body").GetComponent<SpriteRenderer>();
        Cat_12Tail = transform.Find("BigJumpObject/Cat_12Body/Cat_12Tail").GetComponent<SpriteRenderer>();
        Cat_13Tail = transform.Find("BigJumpObject/Cat_13Body/Cat_13Tail").GetComponent<SpriteRenderer>();
        
        // This runs before the loops below register their first tasks.
        TaskAllClear();
        
        // The loops are independent, so their order here only decides which first frames are set
        // first within this call.
        SetAnimation_Cat_1();
        SetAnimation_Cat_3Body();
        SetAnimation_Cat_3Tail();
        SetAnimation_Cat_4Eye();
        SetAnimation_Cat_4Tail();
        SetAnimation_Cat_5Tail();
        SetAnimation_Cat_6Tail();
        SetAnimation_Cat_7();
        SetAnimation_Cat_8Body();
        SetAnimation_Cat_8Tail();
        SetAnimation_Cat_9Body();
        SetAnimation_Cat_9Tail();
        SetAnimation_Cat_10Body();
        SetAnimation_Cat_10Tail();
        SetAnimation_Cat_11Tail();
        SetAnimation_Cat_12Body();
        SetAnimation_Cat_12Tail();
        SetAnimation_Cat_13Tail();
    }
    
    /// <summary>
    /// Cat_1 and Cat_2 share one timeline, so they always show the same frame number. With a 3 s
    /// wait drawn, frame 2 comes at 3.0 s, frame 3 at 3.4 s, frame 4 at 3.8 s, and the restart at
    /// 4.2 s.
    /// </summary>
    void SetAnimation_Cat_1(){
        
        Cat_1.sprite = spriteManager.GetSprite("NekoKan_Cat_1_1");
        Cat_2.sprite = spriteManager.GetSprite("NekoKan_Cat_2_1");
        
        // This random wait holds frame 1 for 2 to 5 s. Unity's float Random.Range can return
        // either end of that range.
        AddWaitTask("SetAnimation_Cat_1", Random.Range(2f, 5f), null, () =>{
            Cat_1.sprite = spriteManager.GetSprite("NekoKan_Cat_1_2");
            Cat_2.sprite = spriteManager.GetSprite("NekoKan_Cat_2_2");
        });

        AddWaitTask("SetAnimation_Cat_1", 0.4f, null, () =>{
        	Cat_1.sprite = spriteManager.GetSprite("NekoKan_Cat_1_3");
            Cat_2.sprite = spriteManager.GetSprite("NekoKan_Cat_2_3");
        });
        AddWaitTask("SetAnimation_Cat_1", 0.4f, null, () =>{
        	Cat_1.sprite = spriteManager.GetSprite("NekoKan_Cat_1_4");
            Cat_2.sprite = spriteManager.GetSprite("NekoKan_Cat_2_4");
        });
        AddWaitTask("SetAnimation_Cat_1", 0.4f, null, () =>{
        	SetAnimation_Cat_1();
        });
    }
    
    /// <summary>
    /// The resting frame here is 2. After 2 to 5 s the body flips to frame 1 for 0.1 s, and then
    /// the restart sets frame 2 again.
    /// </summary>
    void SetAnimation_Cat_3Body(){
        
        Cat_3Body.sprite = spriteManager.GetSprite("NekoKan_Cat_3Body_2");
        
        AddWaitTask("SetAnimation_Cat_3Body", Random.Range(2f, 5f), null, () =>{
            Cat_3Body.sprite = spriteManager.GetSprite("NekoKan_Cat_3Body_1");
        });
        
        AddWaitTask("SetAnimation_Cat_3Body", 0.1f, null, () =>{
        	SetAnimation_Cat_3Body();
        });
    }
    
    /// <summary>
    /// The tail shows frame 1 during a random pause of 0.5 to 2 s, then steps through frames 2 to 6
    /// at 0.2 s each. One cycle takes beforeWait + 4 × 0.2 + 0.2, which is 1.5 to 3.0 s.
    /// </summary>
    void SetAnimation_Cat_3Tail(){
        
        Cat_3Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_3Tail_1");
        
        // beforeWait is drawn once per cycle, outside the loop, and only the first queued frame
        // uses it.
        float beforeWait = Random.Range(0.5f, 2.0f);
        
        for (int i = 2; i <= 6; i ++){
            
            // A C# for loop shares one variable i across all iterations. Without this copy, every
            // lambda would read i after the loop ends, which is 7, and would ask for a frame that
            // this loop never uses.
            int i_copy = i;
            
            // The ternary puts the random pause before frame 2 only. With beforeWait = 1.0, frame
            // 2 comes at 1.0 s, then frames 3 to 6 at 1.2, 1.4, 1.6 and 1.8 s.
            AddWaitTask("SetAnimation_Cat_3Tail", i_copy == 2 ? beforeWait : 0.2f, null,
                        () =>{
                            Cat_3Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_3Tail_" + i_copy);
                        });
        }
        
        // This task keeps frame 6 on screen for 0.2 s before the restart returns to frame 1.
        AddWaitTask("SetAnimation_Cat_3Tail", 0.2f, null, () =>{
        	SetAnimation_Cat_3Tail();
        });
    }

    
    /// <summary>
    /// This works the same way as the Cat_3Body loop: resting frame 2, a 0.1 s flip to frame 1
    /// after 2 to 5 s, and then a restart.
    /// </summary>
    void SetAnimation_Cat_4Eye(){
        
        Cat_4Eye.sprite = spriteManager.GetSprite("NekoKan_Cat_4Eye_2");
        
        AddWaitTask("SetAnimation_Cat_4Eye", Random.Range(2f, 5f), null, () =>{
            Cat_4Eye.sprite = spriteManager.GetSprite("NekoKan_Cat_4Eye_1");
        });
        
        AddWaitTask("SetAnimation_Cat_4Eye", 0.1f, null, () =>{
        	SetAnimation_Cat_4Eye();
        });
    }
    
    /// <summary>
    /// This is the same tail cycle as Cat_3Tail, with frames 1 to 6 and a 0.5 to 2 s pause. Its
    /// pause is drawn separately, so the two tails drift apart.
    /// </summary>
    void SetAnimation_Cat_4Tail(){
        
        Cat_4Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_4Tail_1");
        
        float beforeWait = Random.Range(0.5f, 2.0f);
        
        for (int i = 2; i <= 6; i ++){
            
            int i_copy = i;
            
            AddWaitTask("SetAnimation_Cat_4Tail", i_copy == 2 ? beforeWait : 0.2f, null,
                        () =>{
                            Cat_4Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_4Tail_" + i_copy);
                        });
        }
        
        AddWaitTask("SetAnimation_Cat_4Tail", 0.2f, null, () =>{
        	SetAnimation_Cat_4Tail();
        });
    }
    
    /// <summary>
    /// The Cat_5 tail follows the same six-frame pattern. Only the tail is animated, and its parent
    /// body is never looked up.
    /// </summary>
    void SetAnimation_Cat_5Tail(){
        
        Cat_5Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_5Tail_1");
        
        float beforeWait = Random.Range(0.5f, 2.0f);
        
        for (int i = 2; i <= 6; i ++){
            
            int i_copy = i;
            
            AddWaitTask("SetAnimation_Cat_5Tail", i_copy == 2 ? beforeWait : 0.2f, null,
                        () =>{
                            Cat_5Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_5Tail_" + i_copy);
                        });
        }
        
        AddWaitTask("SetAnimation_Cat_5Tail", 0.2f, null, () =>{
        	SetAnimation_Cat_5Tail();
        });
    }
    
    /// <summary>
    /// The Cat_6 tail also uses six frames and a 0.5 to 2 s pause, and it has no body loop.
    /// </summary>
    void SetAnimation_Cat_6Tail(){
        
        Cat_6Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_6Tail_1");
        
        float beforeWait = Random.Range(0.5f, 2.0f);
        
        for (int i = 2; i <= 6; i ++){
            
            int i_copy = i;
            
            AddWaitTask("SetAnimation_Cat_6Tail", i_copy == 2 ? beforeWait : 0.2f, null,
                        () =>{
                            Cat_6Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_6Tail_" + i_copy);
                        });
        }
        
        AddWaitTask("SetAnimation_Cat_6Tail", 0.2f, null, () =>{
        	SetAnimation_Cat_6Tail();
        });
    }
    
    /// <summary>
    /// Cat_7 has seven frames and a longer 2 to 5 s pause on frame 1. With 3 s drawn, frames 2 to 7
    /// come at 3.0 to 4.0 s and the restart comes at 4.2 s.
    /// </summary>
    void SetAnimation_Cat_7(){
        
        Cat_7.sprite = spriteManager.GetSprite("NekoKan_Cat_7_1");
        
        float beforeWait = Random.Range(2.0f, 5.0f);
        
        // The upper bound of 7 here must match the highest NekoKan_Cat_7_ sprite in the manager.
        for (int i = 2; i <= 7; i ++){
            
            int i_copy = i;
            
            AddWaitTask("SetAnimation_Cat_7", i_copy == 2 ? beforeWait : 0.2f, null,
                        () =>{
                            Cat_7.sprite = spriteManager.GetSprite("NekoKan_Cat_7_" + i_copy);
                        });
        }
        
        AddWaitTask("SetAnimation_Cat_7", 0.2f, null, () =>{
        	SetAnimation_Cat_7();
        });
    }
    
    /// <summary>
    /// Body loops use the longer 2 to 5 s pause and here only frames 2 to 4. A cycle lasts
    /// beforeWait + 0.6 s, which is 2.6 to 5.6 s.
    /// </summary>
    void SetAnimation_Cat_8Body(){
        
        Cat_8Body.sprite = spriteManager.GetSprite("NekoKan_Cat_8Body_1");
        
        float beforeWait = Random.Range(2.0f, 5.0f);
        
        for (int i = 2; i <= 4; i ++){
            
            int i_copy = i;
            
            AddWaitTask("SetAnimation_Cat_8Body", i_copy == 2 ? beforeWait : 0.2f, null,
                        () =>{
                            Cat_8Body.sprite = spriteManager.GetSprite("NekoKan_Cat_8Body_" + i_copy);
                        });
        }
        
        AddWaitTask("SetAnimation_Cat_8Body", 0.2f, null, () =>{
        	SetAnimation_Cat_8Body();
        });
    }
    
    /// <summary>
    /// The Cat_8 tail sits beside the body under Cat_8Obj rather than inside it, but its timing is
    /// just as independent.
    /// </summary>
    void SetAnimation_Cat_8Tail(){
        
        Cat_8Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_8Tail_1");
        
        float beforeWait = Random.Range(0.5f, 2.0f);
        
        for (int i = 2; i <= 6; i ++){
            
            int i_copy = i;
            
            AddWaitTask("SetAnimation_Cat_8Tail", i_copy == 2 ? beforeWait : 0.2f, null,
                        () =>{
                            Cat_8Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_8Tail_" + i_copy);
                        });
        }
        
        AddWaitTask("SetAnimation_Cat_8Tail", 0.2f, null, () =>{
        	SetAnimation_Cat_8Tail();
        });
    }
    
    /// <summary>
    /// The Cat_9 body uses three moving frames after a 2 to 5 s hold on frame 1.
    /// </summary>
    void SetAnimation_Cat_9Body(){
        
        Cat_9Body.sprite = spriteManager.GetSprite("NekoKan_Cat_9Body_1");
        
        float beforeWait = Random.Range(2.0f, 5.0f);
        
        for (int i = 2; i <= 4; i ++){
            
            int i_copy = i;
            
            AddWaitTask("SetAnimation_Cat_9Body", i_copy == 2 ? beforeWait : 0.2f, null,
                        () =>{
                            Cat_9Body.sprite = spriteManager.GetSprite("NekoKan_Cat_9Body_" + i_copy);
                        });
        }
        
        AddWaitTask("SetAnimation_Cat_9Body", 0.2f, null, () =>{
        	SetAnimation_Cat_9Body();
        });
    }
    
    /// <summary>
    /// This tail stops at frame 4 instead of 6. Its cycle is therefore 0.5 to 2 s plus 0.6 s, which
    /// is shorter than the other tails.
    /// </summary>
    void SetAnimation_Cat_9Tail(){
        
        Cat_9Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_9Tail_1");
        
        float beforeWait = Random.Range(0.5f, 2.0f);
        
        for (int i = 2; i <= 4; i ++){
            
            int i_copy = i;
            
            AddWaitTask("SetAnimation_Cat_9Tail", i_copy == 2 ? beforeWait : 0.2f, null,
                        () =>{
                            Cat_9Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_9Tail_" + i_copy);
                        });
        }
        
        AddWaitTask("SetAnimation_Cat_9Tail", 0.2f, null, () =>{
        	SetAnimation_Cat_9Tail();
        });
    }
    
    /// <summary>
    /// The Cat_10 body follows the same pattern as the Cat_8 and Cat_9 bodies.
    /// </summary>
    void SetAnimation_Cat_10Body(){
        
        Cat_10Body.sprite = spriteManager.GetSprite("NekoKan_Cat_10Body_1");
        
        float beforeWait = Random.Range(2.0f, 5.0f);
        
        for (int i = 2; i <= 4; i ++){
            
            int i_copy = i;
            
            AddWaitTask("SetAnimation_Cat_10Body", i_copy == 2 ? beforeWait : 0.2f, null,
                        () =>{
                            Cat_10Body.sprite = spriteManager.GetSprite("NekoKan_Cat_10Body_" + i_copy);
                        });
        }
        
        AddWaitTask("SetAnimation_Cat_10Body", 0.2f, null, () =>{
        	SetAnimation_Cat_10Body();
        });
    }
    
    /// <summary>
    /// The Cat_10 tail uses six frames and its own 0.5 to 2 s pause, independent of the body.
    /// </summary>
    void SetAnimation_Cat_10Tail(){
        
        Cat_10Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_10Tail_1");
        
        float beforeWait = Random.Range(0.5f, 2.0f);
        
        for (int i = 2; i <= 6; i ++){
            
            int i_copy = i;
            
            AddWaitTask("SetAnimation_Cat_10Tail", i_copy == 2 ? beforeWait : 0.2f, null,
                        () =>{
                            Cat_10Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_10Tail_" + i_copy);
                        });
        }
        
        AddWaitTask("SetAnimation_Cat_10Tail", 0.2f, null, () =>{
        	SetAnimation_Cat_10Tail();
        });
    }
    
    /// <summary>
    /// The Cat_11 tail uses six frames and has no body loop.
    /// </summary>
    void SetAnimation_Cat_11Tail(){
        
        Cat_11Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_11Tail_1");
        
        float beforeWait = Random.Range(0.5f, 2.0f);
        
        for (int i = 2; i <= 6; i ++){
            
            int i_copy = i;
            
            AddWaitTask("SetAnimation_Cat_11Tail", i_copy == 2 ? beforeWait : 0.2f, null,
                        () =>{
                            Cat_11Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_11Tail_" + i_copy);
                        });
        }
        
        AddWaitTask("SetAnimation_Cat_11Tail", 0.2f, null, () =>{
        	SetAnimation_Cat_11Tail();
        });
    }
    
    /// <summary>
    /// Unlike the other body loops, Cat_12Body runs up to frame 6. After its 2 to 5 s pause, the
    /// moving part therefore lasts 1.0 s.
    /// </summary>
    void SetAnimation_Cat_12Body(){
        
        Cat_12Body.sprite = spriteManager.GetSprite("NekoKan_Cat_12Body_1");
        
        float beforeWait = Random.Range(2.0f, 5.0f);
        
        for (int i = 2; i <= 6; i ++){
            
            int i_copy = i;
            
            AddWaitTask("SetAnimation_Cat_12Body", i_copy == 2 ? beforeWait : 0.2f, null,
                        () =>{
                            Cat_12Body.sprite = spriteManager.GetSprite("NekoKan_Cat_12Body_" + i_copy);
                        });
        }
        
        AddWaitTask("SetAnimation_Cat_12Body", 0.2f, null, () =>{
        	SetAnimation_Cat_12Body();
        });
    }
    
    /// <summary>
    /// The Cat_12 tail runs its six-frame cycle separately from the Cat_12 body above.
    /// </summary>
    void SetAnimation_Cat_12Tail(){
        
        Cat_12Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_12Tail_1");
        
        float beforeWait = Random.Range(0.5f, 2.0f);
        
        for (int i = 2; i <= 6; i ++){
            
            int i_copy = i;
            
            AddWaitTask("SetAnimation_Cat_12Tail", i_copy == 2 ? beforeWait : 0.2f, null,
                        () =>{
                            Cat_12Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_12Tail_" + i_copy);
                        });
        }
        
        AddWaitTask("SetAnimation_Cat_12Tail", 0.2f, null, () =>{
        	SetAnimation_Cat_12Tail();
        });
    }
    
    /// <summary>
    /// The last tail uses six frames and a 0.5 to 2 s pause, and the loop is restarted by its own
    /// final task.
    /// </summary>
    void SetAnimation_Cat_13Tail(){
        
        Cat_13Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_13Tail_1");
        
        float beforeWait = Random.Range(0.5f, 2.0f);
        
        for (int i = 2; i <= 6; i ++){
            
            int i_copy = i;
            
            AddWaitTask("SetAnimation_Cat_13Tail", i_copy == 2 ? beforeWait : 0.2f, null,
                        () =>{
                            Cat_13Tail.sprite = spriteManager.GetSprite("NekoKan_Cat_13Tail_" + i_copy);
                        });
        }
        
        // Without this self-call, the part would stop on frame 6 after a single pass.
        AddWaitTask("SetAnimation_Cat_13Tail", 0.2f, null, () =>{
        	SetAnimation_Cat_13Tail();
        });
    }
}
