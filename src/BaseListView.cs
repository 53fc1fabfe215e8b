/*
 * Connects a GKListView to this content on Awake: the list asks ItemForRowAtIndexPath for each row
 * and GetTotalNum for its count, and each subclass supplies the count.
 */
using SELSAVIO;
using SELSAVIO.MVC;

/// <summary>
/// A content that shows one list of rows made from one template.
/// </summary>
public abstract class BaseListView : GKContent
{
    public GKListView listView;
    public ViewListItem itemTemplate;

    public void Awake()
    {
        initUI();
    }

    public void initUI()
    {
        listView.itemForRowAtIndexPath = ItemForRowAtIndexPath;
        listView.numOfRows = GetTotalNum;
    }

    public virtual ViewListItem ItemForRowAtIndexPath(GKListView listView, int index)
    {
        // A row of the template's Type is reused when the list holds a free one; otherwise a new
        // row is built from the template.
        ViewListItem item = listView.DequeueReusableItem(itemTemplate.Type) as ViewListItem;
        return item != null ? item : listView.CreateNewItem(itemTemplate);
    }

    protected abstract int GetTotalNum(GKListView listView);
}
