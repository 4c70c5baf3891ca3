/*
 * Records an animation into a sprite sheet by capturing a render texture at fixed intervals, then
 * builds a flip-book object that plays it back. Start sizes the grid and creates one capture slot
 * per cell. Update advances two timers that OnPostRender reads after each camera render: the first
 * call captures at once, and each later capture waits until another interval has elapsed. When
 * every cell is filled, the frames are read back to the CPU, packed into FinalTexture, saved as a
 * PNG and handed to a cloned prefab through myCreateNewPrefab.
 */
using UnityEngine;
using System.IO;

public class PS2SPRITE : MonoBehaviour
{
    public int targetTextureSize=512;
    public int miniTexturesSize=256;
    public int spritesPerSide=4;
    public float recordTime;

    public RenderTexture sourceRT;


    public Texture2D FinalTexture;

    public bool showTimer=false;
    public GUIText guiTimer;

    public RenderTexture[] myTexturesRT;
    public Texture2D[] myTextures2D;
    public float myDeltaTime;
    public int curX;
    public int curY;

    public int spritesDone;
    public float totalElapsed;
    public float currentElapsed;
    public bool first;
    public bool _do=false;
    public bool generated=false;

    public GameObject prefabToClone;
    public Shader spriteredShader;

    private GameObject myObj;
    private string prefabName;
    private Rect[] myRects;

    public bool setDestroyOnFinished;

    void Awake()
    {
        // Start and myCreateNewPrefab both dereference this object, so an object with that exact
        // name must exist before they run.
        myObj = GameObject.Find("#MYOBJ");
    }

    void Start ()
    {
        sourceRT.format = RenderTextureFormat.ARGB32;

        // The first frame is taken immediately, so the remaining n*n-1 frames share recordTime;
        // for example, 3 seconds over a 4x4 grid gives 3/15 = 0.2 seconds per frame, and the last
        // capture lands near the 3-second mark.
        myDeltaTime = recordTime/((spritesPerSide*spritesPerSide)-1);
        Debug.Log("Deltatime= "+myDeltaTime);
        first = true;


        myTexturesRT = new RenderTexture[spritesPerSide*spritesPerSide];
        myTextures2D = new Texture2D[spritesPerSide*spritesPerSide];


        // Each cell gets a RenderTexture that receives the GPU copy and a matching Texture2D that
        // later receives the CPU read-back.
        for(int i=0; i<(spritesPerSide*spritesPerSide); i++)
        {
            myTexturesRT[i] = new RenderTexture(miniTexturesSize, miniTexturesSize, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
            myTextures2D[i] = new Texture2D(miniTexturesSize, miniTexturesSize, TextureFormat.ARGB32, true);
        }

        prefabName = myObj.transform.GetChild(0).name;
        FinalTexture = new Texture2D(targetTextureSize, targetTextureSize, TextureFormat.RGB24, true);
        FinalTexture.name = prefabName;
        first = true;

        if(!showTimer)
        {
            // Only the display is turned off; guiTimer must still be assigned, because
            // OnPostRender writes its text on every call.
            guiTimer.enabled = false;
        }
    }
    
    void Update()
    {
        currentElapsed += Time.deltaTime;
        totalElapsed += Time.deltaTime;
    }

    void OnGUI()
    {
        if(generated)
        {
            GUI.DrawTexture(new Rect(0,0, FinalTexture.width, FinalTexture.height), FinalTexture, ScaleMode.ScaleToFit);
        }
    }

    /// <summary>
    /// Unity calls this after the attached camera renders, so this component must sit on a Camera,
    /// and each call captures at most one frame.
    /// </summary>
    void OnPostRender()
    {
        guiTimer.text = totalElapsed.ToString();

        if(generated)
        {
            return;
        }
        if(spritesDone>=(spritesPerSide*spritesPerSide))
        {
            Debug.Log("Termino");
            if(!generated)
            {
                // ReadPixels copies from whichever RenderTexture is active, so each slot is made
                // active before its pixels are copied into the matching Texture2D.
                for(int i=0; i<spritesDone; i++)
                {
                    RenderTexture.active = myTexturesRT[i];
                    myTextures2D[i].ReadPixels(new Rect(0,0, myTexturesRT[i].width, myTexturesRT[i].height), 0, 0);
                    myTextures2D[i].Apply();
                }
                // PackTextures resizes FinalTexture as needed to hold all frames with zero
                // padding, and it returns one rectangle per frame in normalized 0 to 1 texture
                // coordinates.
                myRects = FinalTexture.PackTextures(myTextures2D, 0);
                RenderTexture.active = null;
                for(int i=0; i<myTexturesRT.Length; i++)
                {
                    myTexturesRT[i].Release();
                    Destroy(myTexturesRT[i]);
                    Destroy(myTextures2D[i]);
                }
                


                    // The PNG goes into a #PS2SPRITE folder under the project's data path, and its
                    // file name comes from the child name read in Start.
                    if(!Directory.Exists(Application.dataPath+"/#PS2SPRITE"))
                    {
                        Directory.CreateDirectory(Application.dataPath+"/#PS2SPRITE");
                        
                    }
                    byte[] bytes = FinalTexture.EncodeToPNG();
                    File.WriteAllBytes(Application.dataPath+"/#PS2SPRITE/"+FinalTexture.name+".png", bytes);
                    
                    Debug.Log(FinalTexture.name+" saved.");

                // This is set before the prefab is built, so later renders return early and OnGUI
                // starts drawing the sheet.
                generated=true;
                myCreateNewPrefab();
            }
        }
        else
        {
            if(first)
            {
                renderSprite();
                first=false;
            }else{

                // At most one frame is captured per render, even when more than one interval has
                // built up.
                if(currentElapsed>=myDeltaTime)
                {
                    
                    curX += 1;

                    if(curX >= spritesPerSide)
                    {
                        curX = 0;
                        curY += 1;
                    }

                    // Subtracting the interval instead of resetting to zero keeps the leftover
                    // time, so small frame-time overshoots don't add up over the recording.
                    currentElapsed =  currentElapsed - myDeltaTime;
                    if(curY-1 < spritesPerSide)
                    {
                        renderSprite();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clones prefabToClone, gives its first child a new material built from spriteredShader with
    /// the sheet as _MainTex, and copies the duration, grid size, loop mode, frame rectangles and
    /// the source object's height into its SpritedScript.
    /// </summary>
    void myCreateNewPrefab()
    {
        GameObject myGO = Instantiate(prefabToClone, Vector3.zero, Quaternion.identity) as GameObject;
        myGO.name = prefabName+"_sprited";
        Material myMat = new Material(spriteredShader);

        Transform myGOChild = myGO.transform.GetChild(0);

        myGOChild.renderer.material = myMat;
        SpritedScript myScript = myGOChild.GetComponentInChildren<SpritedScript>();
        myScript.animDuration = recordTime;
        myScript.spritesPerSide = spritesPerSide;
        myScript.keepAliveLooped = !setDestroyOnFinished;

        myScript.myRects = new Rect[spritesDone];

        myScript.myYAtGeneration = myObj.transform.position.y;

        for(int i=0; i<myRects.Length; i++)
        {         
            myScript.myRects[i]=myRects[i];
        }

        myMat.SetTexture("_MainTex", FinalTexture);

        myGO.transform.parent = myObj.transform;
        // Parenting keeps the clone's world position, so the clone is moved back to the world
        // origin afterwards.
        myGO.transform.position = Vector3.zero;
    }

    void myPackTextures()
    {
        int curSubH = 0;
        int curSubW = 0;

        for(int y=0; y<FinalTexture.width; y++)
        {
            for(int x=0; x<FinalTexture.width; x++)
            {
                float curSubWSize = FinalTexture.width/spritesPerSide;
                float curSubHSize = FinalTexture.width/spritesPerSide;

                curSubH = (int)(y/curSubHSize);
                curSubW = (int)(x/curSubWSize);

                int curSubTex = curSubH*spritesPerSide+curSubW;

                float texPixelX = x%curSubWSize;
                float texPixelY = 0;

                Color pixel = myTextures2D[curSubTex].GetPixelBilinear(texPixelX, texPixelY);

                FinalTexture.SetPixel(x, y, pixel);
            }
        }
        FinalTexture.Apply();
    }

    void renderSprite()
    {
        // spritesDone serves both as the next slot index and as the count of frames taken; the
        // check in OnPostRender keeps it below n*n here.
        Graphics.Blit(sourceRT, myTexturesRT[spritesDone]);

        spritesDone += 1;
    }
}
