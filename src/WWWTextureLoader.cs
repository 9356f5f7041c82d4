/*
 * Downloads an image from a URL on its own GameObject using a coroutine, then passes the texture,
 * or null on error, to OnLoad subscribers.
 */
using System.Collections;
using UnityEngine;

public class WWWTextureLoader : MonoBehaviour
{
    /// <summary>
    /// The empty default handler lets OnLoad be raised with no subscribers.
    /// </summary>
    public event System.Action<Texture2D> OnLoad = texture => { };
    string _url;

    public static WWWTextureLoader Create()
    {
        return new GameObject("WWWTextureLoader").AddComponent<WWWTextureLoader>();
    }

    public void LoadTexture(string url)
    {
        _url = url;
        StartCoroutine(LoadCoroutine());
    }

    IEnumerator LoadCoroutine()
    {
        WWW www = new WWW(_url);
        yield return www;
        if (www.error == null)
        {
            OnLoad(www.texture);
        }
        else
        {
            OnLoad(null);
        }
    }
}
