/*
 * A second after Start, fetches the banner id text for gamePackageName from bannerServerURL and
 * picks one character of it as the id. It then downloads that id's link text and PNG image and
 * shows the image on canvasBanner. BtnBanner opens the store page for the fetched link and hides
 * the banner. Each download is awaited with yield before its text or texture is read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class gBanner : MonoBehaviour {

    public Canvas canvasBanner;

    public string gamePackageName;
    public string gameAccountName;

    public Image uiBannerImg;
    public string bannerServerURL = "http://203.0.113.10/banners/";
    public string bannerAppURL = string.Empty;

    // Use this for initialization
    void Start ( ) {
        StartCoroutine ( "ShowBanner" );
    }

	
	IEnumerator ShowBanner ( ) {
        yield return new WaitForSeconds ( 1f );
        Debug.LogError ( "START BANNER" );

        int bannerId = 0;

        WWW wwwBanId = new WWW ( bannerServerURL + "config/" + gamePackageName + ".txt" );
        yield return wwwBanId;

        Debug.LogError ( wwwBanId.text );

        string bannerIds = wwwBanId.text;
        // Only one character is used as the id. The integer Range excludes its upper bound, so for
        // the text "1234" the index is 0 to 2 and the id is 1, 2 or 3. int.Parse accepts the
        // appended trailing space.
        bannerId = int.Parse ( bannerIds[ Random.Range ( 0, bannerIds.Length - 1 ) ] + " " );
        Debug.Log ( bannerIds );

        WWW wwwLinkId = new WWW ( bannerServerURL + "link/" + bannerId.ToString ( ) + ".txt" );
        yield return wwwLinkId;
        bannerAppURL = wwwLinkId.text; 
        Debug.Log ( bannerAppURL );



        WWW www = new WWW ( bannerServerURL + "img/" + bannerId.ToString ( ) + ".png" );
        yield return www;
        uiBannerImg.sprite = Sprite.Create ( www.texture, new Rect ( 0, 0, www.texture.width, www.texture.height ), new Vector2 ( www.texture.width / 2, www.texture.height / 2 ) );
        canvasBanner.enabled = true;

        Debug.LogError ( "END BANNER" );
    }

    public void BtnBanner ( ) {
        Debug.Log ( "OPEN" );
        Application.OpenURL ( "market://details?id=" + bannerAppURL );
        canvasBanner.enabled = false;
    }

}
