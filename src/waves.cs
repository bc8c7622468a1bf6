/*
 * Scrolls two side-by-side copies of one sprite to the left to draw an endless wave strip.
 * setScaleWidth sets the sprite width, scale and imgwidth. Update divides by imgwidth, so
 * setScaleWidth must run before the strip moves. Every count frames, the container shifts left and
 * the two images are moved again so that together they cover the visible span.
 */
using UnityEngine;

public class waves : BaseObject {
    public UISprite img1;
    public UISprite img2;
    public int dep = 0;
    public Vector3 scale;
    
    private GameObject aniobj;
    private int imgwidth = 0;
    private float offx = 0;
    private int count = 2;
    private int speed = 1;
    private int frames = 0;
    // Use this for initialization
    void Awake () {
        img1 = transform.Find("aniobj/img1").GetComponent<UISprite>();
        img2 = transform.Find("aniobj/img2").GetComponent<UISprite>();
        aniobj = transform.Find("aniobj").gameObject;
    }
	
	// Update is called once per frame
	void Update () {
        frames++;
        if (frames % count == 0) {
            // With speed 1, the strip moves 0.1 units every 2 frames.
            offx -= speed / 10f;
            aniobj.transform.localPosition = new Vector3(offx, 0, 0);

            int offim = 0;
            // Example with imgwidth 1513 and offx -2000: -2000/1513 rounds up to -1. img1 goes to
            // 3026 and img2 to 1513, so on screen they sit at 1026 and -487.
            offim = Mathf.CeilToInt(offx / imgwidth);
            if (offim % 2 == 0) {
                //偶数
                img1.transform.localPosition = new Vector3(-(offim - 1) * imgwidth, 0, 0);
                img2.transform.localPosition = new Vector3(-offim * imgwidth, 0, 0);
            }
            else {
                //奇数
                img1.transform.localPosition = new Vector3(-(offim - 1) * imgwidth, 0, 0);
                img2.transform.localPosition = new Vector3(-offim * imgwidth, 0, 0);
            }
        }
        
    }
    public void setimg(string imgname) {
        img1.spriteName = imgname;
        img2.spriteName = imgname;
        img1.refreImgSize();
        img2.refreImgSize();
    }
    public void setScaleWidth(Vector3 s,int w) {
        //这里将宽度刷新成1513的整数倍
        int imgw = 1513;
        // The width is rounded up to a whole multiple of 1513: 2000 becomes 3026.
        w = Mathf.CeilToInt((float)w / imgw) * imgw;
        scale = s;
        img1.transform.localScale = s;
        img2.transform.localScale = s;
        img1.width = w;
        img2.width = w;
        img1.transform.localPosition = new Vector3(0, 0);
        // img2 starts where img1 ends at the scaled width; Abs keeps this positive for a mirrored
        // (negative) scale.
        img2.transform.localPosition = new Vector3(Mathf.Abs(w * scale.x), 0);
        imgwidth = Mathf.FloorToInt(Mathf.Abs(w * scale.x));
    }
    public void setdep(int dep) {
        this.dep = dep;
        img1.depth = dep;
        img2.depth = dep;
    }
    public void setpos(Vector3 pos) {
        transform.localPosition = pos;
    }
    public void setspeed(int sp) {
        speed = sp;
    }
}
