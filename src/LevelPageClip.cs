/*
 * Lays out a horizontally paged level list: pages are parented under the "Pages" child, placed
 * list_offset apart and paired with dot indicators. AddPage collects pages, Process places them,
 * jumps the draggable panel to a start page and sets the arrow states, and onDragFinished
 * refreshes the arrows after each drag. ClearListViewPages destroys the pages and resets the panel
 * so a new set can be added. Start must run before AddPage or Process, since it looks up Pages and
 * the dot components.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using Facebook.MiniJSON;

public class LevelPageClip : MonoBehaviour
{
    public Camera camera;

    private Dots Dots;
    private ObjectTable dotTable;
    private GameObject Pages;
    public StateSprite leftArrow;
    public StateSprite rightArrow;
    public UILabel pageNameLabel;
    public UIDraggablePanel view;


    private bool isTouch = false;
    
    private bool isRight = false;
    private bool isLeft = false;
    private bool isOnDrag = false;
    private int pressCount = 0;

    public bool isBuild = false;
    private int list_currentIndex = 0;

    List<GameObject> PageList = new List<GameObject>();
    List<string> PageName = new List<string>();

    public float list_offset = 1136f;

    public int List_CurrentIndex { get { return list_currentIndex; } }

    public LevelPageBuilderSvc builder;

    public void ClearListViewPages()
    {
        foreach(var page in PageList)
            GameObject.Destroy(page);

        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        PageList.Clear();
        PageName.Clear();

        // isBuild stays false until the next Process call.
        isBuild = false;

        view.reset();

    }

    void Start()
    {
        this.Dots = GameObjectUtil.Find(transform, "Dots").GetComponent<Dots>();
        Pages = GameObjectUtil.Find(transform, "Pages");
        dotTable = GameObjectUtil.Find(transform, "Dots").GetComponent<ObjectTable>();

        view.onDragFinished = onDragFinished;
    }

    public void onDragFinished()
    {

        Vector2 currentPage = view.PageIndex;
        int page = (int)currentPage.x;

        // The panel's page x is zero or negative and moves further below zero as the user pages
        // forward, so -page is the zero-based index; with 3 pages, page -2 is the last one and
        // disables the right arrow.
        if(page==0)
        {
            leftArrow.CurrentState = "Arrow-inactive";

            if(PageList.Count>1)
                rightArrow.CurrentState = "Arrow";
            else
                rightArrow.CurrentState = "Arrow-inactive";
        }
        else if(-page==(PageList.Count-1))
        {
            leftArrow.CurrentState = "Arrow";
            rightArrow.CurrentState = "Arrow-inactive";
        }
        else
        {
            leftArrow.CurrentState = "Arrow";
            rightArrow.CurrentState = "Arrow";
        }
    }

    public void AddPage(GameObject onePage, string pageName,GameObject dotObj)
    {

        onePage.transform.parent = Pages.transform;
        onePage.transform.localPosition = Vector3.zero;
        onePage.transform.localRotation = Quaternion.identity;
        onePage.transform.localScale = Vector3.one;
        // PageList and PageName are filled together, so they stay index-aligned; a null dotObj
        // adds no dot, so the dot table may hold fewer entries than the page list.
        PageList.Add(onePage);
        PageName.Add(pageName);


        // add dotObj
        if(dotObj != null)
            dotTable.ADDObjects(dotObj);
    }


	public void Process(int startPageIndex)
	{
        view.reset();
        // Page i goes to x = i * list_offset, so with the default 1136 the third page sits at
        // 2272; y and z are kept.
        for (int i = 0; i < PageList.Count; i ++ )
           PageList[i].transform.localPosition = new Vector3(i * list_offset, PageList[i].transform.localPosition.y, PageList[i].transform.localPosition.z);

        dotTable.ProcessTable(camera);

        // startPageIndex is 1-based: a start of 3 moves the dots to index 2 and the panel to page
        // -2.
        this.Dots.MovePage(startPageIndex - 1);

        view.jumpToPage(-(startPageIndex - 1), 0);

        Vector2 currentPage = view.PageIndex;
        int page = (int)currentPage.x;

        isBuild = true;
        if(page==0)
        {
            leftArrow.CurrentState = "Arrow-inactive";

            if(PageList.Count>1)
                rightArrow.CurrentState = "Arrow";
            else
                rightArrow.CurrentState = "Arrow-inactive";
        }
        else if(-page==(PageList.Count-1))
        {
            leftArrow.CurrentState = "Arrow";
            rightArrow.CurrentState = "Arrow-inactive";
        }
        else
        {
            leftArrow.CurrentState = "Arrow";
            rightArrow.CurrentState = "Arrow";
        }
        
        // The limit is the last zero-based index, so a single page gives 0.
        view.maxPageCount = PageList.Count - 1;
	}

    void LateUpdate()
    {
    }
}
