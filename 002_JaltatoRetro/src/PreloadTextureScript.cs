/*
 * Collects every texture used by a game object tree into a shared static queue, then assigns them
 * one per frame to this object's own material. AddTextureToPreloadFromGameObject can be called
 * from anywhere and recurses through all children. Update drains the queue at a rate of one
 * texture per frame.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System;

//this script helps to preload all the in a game 
//when switching from the main menu to the game
//(some were not preloaded before when entering the menu game was not started yet)
public class PreloadTextureScript : MonoBehaviour {
	
	/// <summary>
	/// Shared by all instances; any running instance consumes it.
	/// </summary>
	static public Queue<Texture> _textureToPreload=new Queue<Texture>();
    static public void AddTextureToPreloadFromGameObject(GameObject go)
    {
        List<Material> listOfMaterial = new List<Material>();
        // Renderer and legacy ParticleRenderer materials are both gathered.
        if (go.renderer != null)
        {
            listOfMaterial.AddRange(new List<Material>(go.renderer.materials));
        }

        if (go.GetComponent<ParticleRenderer>() != null)
        {
            listOfMaterial.AddRange(new List<Material>(go.GetComponent<ParticleRenderer>().materials));
        }

        if(listOfMaterial.Count > 0) {
            foreach(Material material in listOfMaterial) {
                // Only these property names are checked; other texture slots are ignored.
                PreUseTexture(material, "_MainTex");
                PreUseTexture(material, "_NormalMap");
                PreUseTexture(material, "_ReflectionSpecular");
                PreUseTexture(material, "_CubeMap");
                PreUseTexture(material, "_RimRamp");
                PreUseTexture(material, "_DetailNormal");
                PreUseTexture(material, "_Masks");
            }
        }

        for(int i = 0 , n = go.transform.childCount; i < n ; i++) {
            AddTextureToPreloadFromGameObject(go.transform.GetChild(i).gameObject);
        }
    }

	static public void PreUseTexture(Material mat,String texturePropName){
		// Skips shaders that lack the property, avoiding a GetTexture lookup on a missing name.
		if(!mat.HasProperty(texturePropName)){
			return;
		}
		Texture texture=mat.GetTexture(texturePropName);
		if(texture!=null){
			_textureToPreload.Enqueue(texture);
        }
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // At most one texture per frame, so a queue of 300 takes 300 frames.
        if(_textureToPreload.Count > 0) {
            Texture tex = _textureToPreload.Dequeue();
            if(tex != null) {
                if(tex is Cubemap) {
                    // Cubemaps are dropped, and that frame's slot is used up.
                    return;
                }
                try {
                    // Any failure, such as a missing renderer, is logged and the texture is
                    // skipped.
                    this.renderer.material.mainTexture = tex;
                }catch(Exception ex) {
                Debug.LogError(ex);
                }
            }
		}
	}
}
