using UnityEngine;

public class SocialCrap : MonoBehaviour
{
    public GameObject facebookButton, twitterButton;

    const string androidStorePage = "https://play.google.com/store/apps/details?id=com.example.dizzyknight";
    const string iosStorePage = "https://itunes.apple.com/us/app/APPNAME/idYOUR_APP_STORE_ID";

    const string twitterAddress = "http://twitter.com/intent/tweet";

    const string AppId = "YOUR_FACEBOOK_APP_ID";
    const string facebookAddress = "http://www.facebook.com/dialog/feed";

    // Use this for initialization
    void Start()
    {
    }

    void twitterShare(string text, string url, string related, string lang = "en")
    {
        Application.OpenURL(twitterAddress +
            "?text=" + WWW.EscapeURL(text) +
            "&url=" + WWW.EscapeURL(url) +
            "&related=" + WWW.EscapeURL(related) +
            "&lang=" + WWW.EscapeURL(lang));
    }

    void facebookShare(string link, string pictureLink, string name, string caption, string description, string redirectUri)
    {
        // app_id is appended unescaped, unlike the other values.
        Application.OpenURL(facebookAddress +
            "?app_id=" + AppId +
            "&link=" + WWW.EscapeURL(link) +
            "&picture=" + WWW.EscapeURL(pictureLink) +
            "&name=" + WWW.EscapeURL(name) +
            "&caption=" + WWW.EscapeURL(caption) +
            "&description=" + WWW.EscapeURL(description) +
            "&redirect_uri=" + WWW.EscapeURL(redirectUri));
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonUp("Fire1"))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // A release that hits no collider, or hits some other object, does nothing.
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.gameObject == facebookButton)
                {
                    // Caption is passed as an empty string, so the caption parameter is sent with
                    // no value.
                    facebookShare(androidStorePage, "http://i.imgur.com/iWgv8vz.png", "Go Home Dizzy", string.Empty,
                            "I scored " + Global.SCORE
                            + " in Dizzy Knight", "game-site.example");
                }
                if (hit.transform.gameObject == twitterButton)
                {
                    twitterShare(("I scored " + Global.SCORE + " in Go Home Dizzy on Android"), androidStorePage, string.Empty, "en");
                }
            }
        }
    }
}
