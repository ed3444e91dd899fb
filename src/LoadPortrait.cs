/*
 * Textures the renderer with Portrait.png from persistent storage, or with FallbackTexture when
 * that file is absent. It then switches the material to an unlit shader and removes itself.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

[Serializable]
public class LoadPortrait : MonoBehaviour
{
    public string path;
    public Texture FallbackTexture;

    public LoadPortrait()
    {
    }

    public virtual IEnumerator Start()
    {
        if (File.Exists(this.path))
        {
            WWW www = new WWW("file://" + this.path);
            yield return www;
            this.GetComponent<Renderer>().material.mainTexture = www.texture;
        }
        else
        {
            this.GetComponent<Renderer>().material.mainTexture = this.FallbackTexture;
        }
        this.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/Texture");
        // Only this component is destroyed, so the renderer keeps the assigned texture and shader.
        Destroy(this);
    }

    public virtual void Main()
    {
        this.path = Path.Combine(Application.persistentDataPath, "Portrait.png");
    }
}
