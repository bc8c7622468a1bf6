using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
public class PlatformTools
{
    // Store product ids in the order GameData.setiosPurchase reads them: VIP, captain 5, captain 5 with VIP.
    public static string[] kProducts = new string[] { "com.game.vip", "com.game.captain5", "com.game.captain5vip" };

    //截取区域截图
    //x,y 左下角
    public static IEnumerator CutScreenCapture(int scrX, int scrY, int width, int height,PageCallBackobj callObj,PageCallBackobj pathName)
    {
        yield return new WaitForEndOfFrame();
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        tex.ReadPixels(new Rect(scrX, scrY, width, height), 0, 0, true);

        byte[] imagebytes = tex.EncodeToPNG();
        tex.Compress(false);
        string imgPath = Application.persistentDataPath+"/screencapture"+Tool.currentTimeMillis()+".png";
        Debug.Log("imgPath===="+imgPath);
        File.WriteAllBytes(imgPath,imagebytes);

        if( callObj != null )
        {
            callObj(tex);
        }
    }
    //修正ScrollView 位置
    public static void correctScrollView_Item(GameObject scrollViewObj, GameObject itemObj,int index)
    {
        UIScrollView scrollView = scrollViewObj.GetComponent<UIScrollView>();
        UIPanel scrollViewPanel = scrollViewObj.GetComponent<UIPanel>();
        SpringPanel scollViewSpringPanel = scrollViewObj.GetComponent<SpringPanel>();

        UIGrid scrollViewGrid = itemObj.transform.parent.GetComponent<UIGrid>();

        if (scrollView.canMoveVertically)
        {
            float scrollViewClipOffsetY = scrollViewPanel.clipOffset.y;
			
            float scrollViewPosY = scrollViewPanel.transform.localPosition.y + scrollViewClipOffsetY;

            float selectPosY = itemObj.transform.localPosition.y + scrollViewGrid.transform.localPosition.y - scrollViewClipOffsetY;
            float viewPosY = scrollViewPanel.GetViewSize().y / 2;

            if (selectPosY - scrollViewGrid.cellHeight / 2 < -viewPosY) //下出头
            {
                float girdcenterTop = (scrollViewGrid.transform.localPosition.y - index * scrollViewGrid.cellHeight);
                float finalPos = scrollViewPosY - (girdcenterTop - (-(scrollViewPanel.GetViewSize().y - scrollViewGrid.cellHeight / 2 - viewPosY)));
                if (scollViewSpringPanel == null)
                {
                    scollViewSpringPanel = scrollViewObj.AddComponent<SpringPanel>();
                }
                scollViewSpringPanel.target = new Vector3(scrollViewPanel.transform.localPosition.x, finalPos, scrollViewPanel.transform.localPosition.z);
                scollViewSpringPanel.enabled = true;
            }
            else if (selectPosY + scrollViewGrid.cellHeight / 2 > viewPosY)//上出头
            {
                float girdcenterTop = (scrollViewGrid.transform.localPosition.y - index * scrollViewGrid.cellHeight);
                float finalPos = scrollViewPosY - (girdcenterTop - (viewPosY - scrollViewGrid.cellHeight / 2));
                if (scollViewSpringPanel == null)
                {
                    scollViewSpringPanel = scrollViewObj.AddComponent<SpringPanel>();
                }
                scollViewSpringPanel.target = new Vector3(scrollViewPanel.transform.localPosition.x, finalPos, scrollViewPanel.transform.localPosition.z);
                scollViewSpringPanel.enabled = true;
            }
        }
        else if (scrollView.canMoveHorizontally) 
        {
            float scrollViewClipOffsetX = scrollViewPanel.clipOffset.x;

            float scrollViewPosX = scrollViewPanel.transform.localPosition.x + scrollViewClipOffsetX;

            float selectPosX = itemObj.transform.localPosition.x + scrollViewGrid.transform.localPosition.x- scrollViewClipOffsetX;
            float viewPosX = scrollViewPanel.GetViewSize().x / 2;

            if (selectPosX - scrollViewGrid.cellWidth / 2 < -viewPosX) //左出头
            {
                float girdcenterLeft = (scrollViewGrid.transform.localPosition.x + index * scrollViewGrid.cellWidth);
                float finalPos = scrollViewPosX - (girdcenterLeft - (-(scrollViewPanel.GetViewSize().x - scrollViewGrid.cellWidth / 2 - viewPosX)));
                if (scollViewSpringPanel == null)
                {
                    scollViewSpringPanel = scrollViewObj.AddComponent<SpringPanel>();
                }
                scollViewSpringPanel.target = new Vector3(finalPos,scrollViewPanel.transform.localPosition.y,scrollViewPanel.transform.localPosition.z);
                scollViewSpringPanel.enabled = true;
            }
            else if (selectPosX + scrollViewGrid.cellWidth / 2 > viewPosX)//右出头
            {
                float girdcenterRight = (scrollViewGrid.transform.localPosition.x + index * scrollViewGrid.cellWidth);
                float finalPos = scrollViewPosX - (girdcenterRight - (viewPosX - scrollViewGrid.cellWidth / 2));
                if (scollViewSpringPanel == null)
                {
                    scollViewSpringPanel = scrollViewObj.AddComponent<SpringPanel>();
                }
                scollViewSpringPanel.target = new Vector3(finalPos, scrollViewPanel.transform.localPosition.y, scrollViewPanel.transform.localPosition.z);
                scollViewSpringPanel.enabled = true;
            }
        }
    }
    //合并mesh
    public static void combineMesh(MonoBehaviour monoBehaviour)
    {
        MeshRenderer[] meshRenders = monoBehaviour.GetComponentsInChildren<MeshRenderer>();

        //获取每个mesh使用的材质
        Material[] shareMats = new Material[meshRenders.Length];
        for (int i = 0; i < meshRenders.Length; i++)
        {
            shareMats[i] = meshRenders[i].sharedMaterial;
        }
        MeshFilter[] meshFilters = monoBehaviour.GetComponentsInChildren<MeshFilter>();
        CombineInstance[] combine = new CombineInstance[meshFilters.Length];
        for (int i = 0; i < meshFilters.Length; i++)
        {
            combine[i].mesh = meshFilters[i].sharedMesh;
            combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
            meshFilters[i].gameObject.SetActive(false);
        }
        monoBehaviour.transform.gameObject.AddComponent<MeshRenderer>();
        monoBehaviour.transform.gameObject.AddComponent<MeshFilter>();
        monoBehaviour.transform.GetComponent<MeshFilter>().mesh = new Mesh();
        monoBehaviour.transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine, false);
        monoBehaviour.transform.gameObject.SetActive(true);

        //设置材质，否则没办法显示材质
        monoBehaviour.transform.GetComponent<MeshRenderer>().sharedMaterials = shareMats;
    }

    public static void FindGameObject()
    {
        GameObject[] objs = (GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject));

        foreach (GameObject currentObject in objs)
        {
            if (currentObject.transform.parent != null)
            {
                continue;
            }
            if (currentObject.hideFlags == HideFlags.NotEditable || currentObject.hideFlags == HideFlags.HideAndDontSave)
            {
                continue;
            }

            Debug.Log(currentObject.name);

        }
    }

    public static void clearChild(GameObject itemParent)
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform o in itemParent.transform)
        {
            children.Add(o);
        }
        for (int i = 0; i < children.Count; i++)
        {
            GameObject.Destroy(children[i].gameObject);
        }
    }

    public static void clearChildImmediate(GameObject itemParent, bool isClearInActiy)
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform o in itemParent.transform)
        {
            if (o.gameObject.activeSelf || isClearInActiy)
            {
                children.Add(o);
            }            
        }
        for (int i = 0; i < children.Count; i++)
        {
            GameObject.DestroyImmediate(children[i].gameObject);
        }
    }

    public static void loadImage(Byte[] imgBytes, int width, int height, UITexture texture_HeadIcon)
    {
        Texture2D tt = new Texture2D(width, height, TextureFormat.DXT1, false);
        tt.LoadRawTextureData(imgBytes);
        tt.Apply();
        texture_HeadIcon.mainTexture = tt;
    }

    public static IEnumerator loadImage(string url, int width, int height, PageCallBackobj obj)
    {
        WWW www = new WWW(url);
        yield return www;

        Texture2D txt2d = new Texture2D(width, height, TextureFormat.DXT1, false);

        www.LoadImageIntoTexture(txt2d);
       
        obj(txt2d);
    }

    /// <summary>
    /// streamingAssets路径文件
    /// </summary>
    /// <returns></returns>
    public static string getStreamingAssets(string path)
    {
        string temp = null;
#if UNITY_IPHONE
              temp = Application.dataPath + "/Raw" + path;
#elif UNITY_ANDROID
        temp = "jar:file://" + Application.dataPath + "!/assets" + path;
#else
        temp = Application.streamingAssetsPath+ path;
#endif
        return temp;
    }

    //获得StreamingAssets资源
    public static JavaReader getStreamingAssetsData(String filePath)
    {
        string filepath = Application.streamingAssetsPath+ filePath;
        byte[] bytes = null;
        try
        {
            WWW www = new WWW(filepath);
            while (!www.isDone) { }
            bytes = www.bytes;
        }catch(System.Exception e)
        {
            Debug.Log("未读取到文件="+filepath);
            return null;
        }
        if(bytes.Length<1)
        {
            Debug.Log("未读取到文件="+filepath);
            return null;
        }
        JavaReader javaReader = new JavaReader();
        javaReader.setBinaryReader(new BinaryReader(new MemoryStream(bytes)));
        return javaReader;
    }

    public static byte[] getStreamingAssetsBytes(String filePath)
    {
        string filepath = Application.streamingAssetsPath + "/" + filePath;
        byte[] bytes = null;
        try
        {
            WWW www = new WWW(filepath);
            while (!www.isDone) { }
            bytes = www.bytes;
        }
        catch (System.Exception e)
        {
            Debug.Log("未读取到文件=" + filepath);
            return null;
        }
        if (bytes.Length < 1)
        {
            Debug.Log("未读取到文件=" + filepath);
            return null;
        }
        return bytes;
    }

    public static void StreamingAssetsCopyTo(string path,string topath)
    {
        byte[] bytes = PlatformTools.getStreamingAssetsBytes(path);
        FileHandler fileHandler = new FileHandler(topath);
        if (!fileHandler.exist())
        {
            fileHandler.create();
            fileHandler.write(bytes);
        }
    }

	/// <summary>
	/// androd 获得文件流
	/// </summary>
	/// <returns>The data input stream.</returns>
	/// <param name="path">Path.</param>
	public static JavaReader getDataInputStream(String path)
	{
		byte[] bytes = null;
		TextAsset textAsset=Resources.Load< TextAsset>(path);
		if(textAsset!=null)
		{
			bytes = textAsset.bytes;
		}
		Debug.Log("getDataInputStream=== "+path+"   "+(bytes==null));
		if(bytes==null)
		{
			return null;
		}
		MemoryStream buf=new MemoryStream(bytes);
		JavaReader jr = new JavaReader ();
		jr.setBinaryReader (new BinaryReader (buf));
		return jr;
	}

    public static string getPersistentDataPath()
    {
        return Application.persistentDataPath + "/";
    }

	public static void ClearConsole()
	{
	}

    //添加子物体到父物体  shader child对象的layer父对象保持一致
    public static GameObject setPresent(GameObject parent, GameObject go)
    {
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>
    /// 把topObj 加到 baseObj 上边
    /// </summary>
    /// <param name="topObj"></param>
    /// <param name="baseObj"></param>
    public static void addObjTopObj(GameObject topObj,GameObject baseObj)
    {
        int height = getPanelMaxDeath(baseObj);
        orderPanelDeath(topObj, height + 1);
    }
    //获得object 内部的最高的高度
    public static int getPanelMaxDeath(GameObject obj)
    {
        int height = int.MinValue;
        var panels = obj.GetComponentsInChildren<UIPanel>(true);
        for (int i = 0; i < panels.Length; i++)
        {
            height = panels[i].depth > height ? panels[i].depth : height;
        }
        return height;
    }
    /// <summary>
    /// panel层级排序
    /// </summary>
    /// <param name="obj">需要排序的panel</param>
    /// <param name="minDepth">最小的panel depth</param>
    public static void orderPanelDeath(GameObject obj, int minDepth)
    {
        UIPanel panel = obj.GetComponent<UIPanel>();
        if (panel == null)
        {
            Debug.Log("传入参数非UIPanel");
            return;
        }
        UIPanel[] panels = obj.GetComponentsInChildren<UIPanel>(true);
        UIPanel p = null;
        //排序
        for (int i = panels.Length - 1; i > 0; i--)
        {
            for (int j = 0; j < i; j++)
            {
                if (panels[j + 1].depth < panels[j].depth)
                {
                    p = panels[j];
                    panels[j] = panels[j + 1];
                    panels[j + 1] = p;
                }
            }
        }
        int offset = 0;
        //赋值
        for (int i = 0;i< panels.Length;i++ )
        {
            panels[i].depth = minDepth + offset;
            offset++;
        }
    }

    public static string openFileDialog()
    {
        return string.Empty;
    }

    //输入框
    public static void showInput(string title, string str, int maxLength, PageCallBackobj obj)
    {

    }
    //提示框
    public static void showToast()
    {

    }

	public static Vector3 copyVector3(Vector3 vector)
	{
		Vector3 newVector = new Vector3 (vector.x,vector.y,vector.z);
		return newVector;
	}

}
