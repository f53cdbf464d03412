/*
 * Drives the flight HUD bar from two events: CHANGE_UI_FLY_BAR_EVENT sets the bar's x scale as a
 * fraction of its starting width, and ON_FLY_EVENT shows or hides a flashing overlay and restarts
 * its TweenColor. Start adds the listeners and OnDestroy removes them all.
 */
using UnityEngine;

public class GUIFlyBar : MonoBehaviour {


    public UISprite flyBar;
    public UISprite FlyBarFlashSprite;
    private float maxwidth;

    void OnDestroy()
    {
        EventManager.instance.removeAllEventListeners(this.gameObject);
    }
    // Use this for initialization
    void Start () {

        this.FlyBarFlashSprite.gameObject.SetActive(false);
        EventManager.instance.addEventListener(Events.CHANGE_UI_FLY_BAR_EVENT, this.gameObject, "OnChangeScaleEventSignal");
        EventManager.instance.addEventListener(Events.ON_FLY_EVENT, this.gameObject, "OnFlySignal");
        // The x scale set in the inspector counts as full width, so Scale 0.5 with a starting x of
        // 200 gives a width of 100.
        maxwidth = flyBar.transform.localScale.x;
    }

    public void OnFlySignal(Events evt)
    {
        bool isFly = (bool)evt.arguments["isFly"];
        TweenColor tween = FlyBarFlashSprite.GetComponent<TweenColor>();
        if (isFly)
        {
            FlyBarFlashSprite.gameObject.SetActive(true);
            tween.Reset();
             tween.enabled = true;
        }
        else
        {
            FlyBarFlashSprite.gameObject.SetActive(false);
            
            tween.Reset();
            tween.enabled = false;
        }
        
    }
	
    public void OnChangeScaleEventSignal(Events evt)
    {
        float num = (float)evt.arguments["Scale"];
        // Below 0.015 the sprite is hidden, but its scale is still updated below.
        if (num < 0.015)
        {
            flyBar.enabled = false;
        }
        else
        {
            flyBar.enabled = true;
        }
        flyBar.transform.localScale = new Vector3(maxwidth * num, flyBar.transform.localScale.y, flyBar.transform.localScale.z);
        
    }
}
