/*
 * Hides itself on Android during Awake, builds share-dialog parameters from the saved score in
 * Start, and passes them to FacebookCombo.showFacebookShareDialog when the object is clicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FacebookButton : MonoBehaviour
{
    private Dictionary<string, object> parameters;
    public virtual void Awake()
    {
        // Deactivating here means Start and OnMouseDown never run on Android.
        if (Application.platform == RuntimePlatform.Android) gameObject.active = false;
    }
    public virtual void Start()
    {
        parameters = new Dictionary<string, object>();
        parameters["link"] = "https://itunes.apple.com/app/id936234380";
        // The score is read from PlayerPrefs once, so later score changes aren't picked up.
        parameters["name"] = "Just scored " + PlayerPrefs.GetInt("score").ToString() + " in WallRace for iPhone and iPad #wallrace #game #appstore #gameapps #indiedev #indiegames";
        parameters["description"] = "Just scored " + PlayerPrefs.GetInt("score").ToString() + " in WallRace for iPhone and iPad #wallrace #game #appstore #gameapps #indiedev #indiegames";
    }
    public virtual void Update() {}
    public virtual void OnMouseDown()
    {
        FacebookCombo.showFacebookShareDialog(parameters);
    }
    public virtual void Main() {}
}
