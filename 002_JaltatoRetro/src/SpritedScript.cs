/*
 * Plays a sprite-sheet flip-book by passing the current frame's rectangle to the material over
 * time. It loops between loopFrameStart and loopFrameEnd or stops at the end of that range. A
 * stopped animation hides the renderer and releases a PoolInstanceScript on the grandparent if
 * there is one.
 */
using UnityEngine;

public class SpritedScript : MonoBehaviour
{
    public float spritesPerSide;
    public float animDuration;
    public Rect[] myRects;

    public float myYAtGeneration;

    public bool _____DEBUG_____;
    public bool keepAliveLooped;
    public int loopFrameStart;
    public int loopFrameEnd;

    public bool randomize;

    private float spritesNum;

    private Material myMaterial;
    private Renderer myRenderer;

    private float dTime;
    private float totalElapsed;
    private float partialElapsed;
    public int currentSprite=0;

    void Awake()
    {
        spritesNum = spritesPerSide*spritesPerSide;
        myRenderer = renderer;
        myMaterial = myRenderer.material;
        myMaterial.SetFloat("_SpritesPerSide", spritesPerSide);
        // The renderer stays hidden until Start has chosen and set the first frame.
        myRenderer.enabled = false;
    }

    void Start()
    {
        myRenderer.enabled = true;
        if(spritesNum == 1)
        {
            return;
        }
        int animFramesNumber = loopFrameEnd-loopFrameStart;

        if(animFramesNumber > 0)
        {
            // Frame time spreads animDuration over the loop range when one is set, or else over
            // the whole sheet; for example, 3 seconds with no range on a 4x4 sheet gives 3/16 =
            // 0.1875 seconds.
            dTime = (animDuration/(animFramesNumber));
        }else{
            dTime = (animDuration/(spritesNum));
        }
    
        
        // The upper bound is exclusive, and when both bounds are 0 this returns 0, so playback
        // starts on the first frame.
        currentSprite = Random.Range(loopFrameStart, loopFrameEnd);
        totalElapsed = (currentSprite - loopFrameStart)*dTime;
        mySetSprite();
        


        // Ajuste de escala para Prefabs Apilados
        if(myYAtGeneration!=0)
        {
            float factor = -70/myYAtGeneration;
            factor = factor*2;
            transform.localScale = new Vector3(factor, factor, factor);
        }
        

        if(loopFrameEnd==0)
        {
            // An end of 0 means the whole sheet. It is only replaced after the random start frame
            // has been chosen.
            loopFrameEnd=(int)spritesNum;
        }
    }
    
    void Update()
    {
        totalElapsed+=Time.deltaTime;
        // The frame comes from the total time rather than a per-frame step; for example, 0.4
        // seconds at 0.1875 gives frame 2, which is then offset by loopFrameStart.
        currentSprite = (int)(totalElapsed/dTime);

        currentSprite += (loopFrameStart);

        if(spritesNum==1)
        {
            if(totalElapsed>animDuration)
            {
                myRenderer.enabled = false;
                PoolInstanceScript myPool = transform.parent.parent.gameObject.GetComponent<PoolInstanceScript>();
                
                if(myPool != null)
                {
                    myPool.Release();
                }
            }
        }
        else
        if(currentSprite>=spritesNum || currentSprite >=loopFrameEnd)
        {
            if(!keepAliveLooped)
            {
                myRenderer.enabled = false;
                PoolInstanceScript myPool = transform.parent.parent.gameObject.GetComponent<PoolInstanceScript>();
                
                if(myPool != null)
                {
                    myPool.Release();
                }
            }else{
                totalElapsed = 0;
                currentSprite = loopFrameStart;
            }
            return;      
        }

        if(spritesNum != 1)
        {
            // This bound keeps the index inside myRects.
            if(!(currentSprite >= spritesNum))
            {
                mySetSprite();
            }
        }
    }

    void mySetSprite()
    {
        // The rectangle's x goes to _T and its y goes to _L. The index is then advanced, but
        // Update recomputes it from time on the next frame.
        myMaterial.SetFloat("_T", myRects[currentSprite].x);
        myMaterial.SetFloat("_L", myRects[currentSprite].y);
        currentSprite += 1;
    }

    public void On()
    {
        totalElapsed = 0;
        currentSprite = loopFrameStart;
        // A pooled instance can be switched on before Start has found its renderer.
        if(myRenderer != null) myRenderer.enabled = true;
    }

    public void Off()
    {
        myRenderer.enabled = false;
    }

}
