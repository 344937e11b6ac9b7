/*
 * Runs a horizontal carousel of store items that the player steps through with swipes. Start lays
 * the items out left to right, spawns each item's prefab under the store and selects the start
 * item. SwipeLeft, SwipeRight and GotoStart change the current index and select that item, and
 * Update eases cameraPivot toward it every frame. Re-enabling the store after the first start
 * calls Reset, which lays the items out again around startWithItem.
 */
using UnityEngine;
using CylaLin;

public class SlidingStore : MonoBehaviour
{
    /// <summary>
    /// Points to the first store that woke; later stores leave it unchanged.
    /// </summary>
    public static SlidingStore instance;

    public Transform cameraPivot;
    public SlidingStoreItem currentItem;
    /// <summary>
    /// Index selected on start and on every Reset. GoToIndex changes it, but the change takes
    /// effect only at the next Reset.
    /// </summary>
    public int startWithItem;
    public SlidingStoreItem[] items;

    public float ItemsDistance;
    public float ItemsSlidingSpeed;
    /// <summary>
    /// Once the camera pivot is closer than this to its target, it jumps the rest of the way.
    /// </summary>
    public float movingSnapDistance;
    int indexOfCurrentItem;
    bool isInitialized;

    public float minSwipeLength;
    Vector2 startPoint;
    Vector2 endPoint;

    public bool isLooped;

    Vector3 cameraPivotTargetPosition;

    void Awake(){
        Singleton();
    }

    void Singleton(){
        if (instance == null){
            instance = this;
        }
    }

    void Start(){
        indexOfCurrentItem = startWithItem;
        InitializeStoreItems();
        // Must follow InitializeStoreItems, which gives the items their positions.
        cameraPivotTargetPosition = items[startWithItem].GetPosition();
        cameraPivot.position = cameraPivotTargetPosition;
    }

    void Update(){
        MoveCamera();
    }

    //When store was unactive
    void OnEnable(){
        // OnEnable also runs before Start on the first enable, when no prefabs exist yet, so Reset
        // waits for isInitialized.
        if (isInitialized){
            Reset();
        }
    }

    public void GoToIndex(int index){
        startWithItem = index;
    }

    public int GetCurrentIndex(){
        return indexOfCurrentItem;
    }

    //Reset the store, as if nothing happened
    public void Reset() {
        //set the  current index to start
        indexOfCurrentItem = startWithItem;
        
        //get my position
        float posx = transform.position.x;
        float posy= transform.position.y;
        float posz = transform.position.z;

        //foreach all items
        for (int i = 0; i < items.Length; i++){

        //set new items position
            int dindex = i - startWithItem;
            // Places the start item at the store's own x and the others ItemsDistance apart around
            // it. With startWithItem 2 and distance 5, the items sit at -10, -5, 0, 5 relative to
            // the store.
            items[i].SetPosition(new Vector3(posx + ItemsDistance * dindex, posy, posz));
            items[i].SetPositionTarget(items[i].GetPosition());

        //Initialize the prefabs
            items[i].InitializePrefab();
            items[i].IsSelected = false;

        //Select current prefab
            if (i == indexOfCurrentItem){
                currentItem = items[i];
                items[i].IsSelected = true;
                items[i].SelectPrefab();
            }
        }

        ChangeCameraPivotTarget();
    }

    //we set the positions to all items and we spawn the prefabs
    void InitializeStoreItems(){
        //We take current position
        float posx = transform.position.x;
        float posy = transform.position.y;
        float posz = transform.position.z;
        float lastXpos = 0;
        //we go foreach item
        for (int i = 0; i < items.Length; i++){
            //we set position of item according to index
            float offset = items[i].offset;
            // Each item sits ItemsDistance plus its own offset to the right of the previous one,
            // and the first sits ItemsDistance right of the store. With the store at x 0, distance
            // 5 and offsets 0, 1, 0, the items land at 5, 11, 16.
            items[i].SetPosition(new Vector3((posx + ItemsDistance) + lastXpos + offset, posy, posz));
            lastXpos = items[i].GetPosition().x - posx;
            items[i].SetPositionTarget(items[i].GetPosition());
            items[i].SetMovingSnapDistance(movingSnapDistance);
            //we spawn item based on item prefab
            GameObject prefabGameObject = GameObject.Instantiate(items[i].prefab, items[i].GetPosition(), Quaternion.identity);
            prefabGameObject.transform.parent = transform;

            //we assign prefab for item
            items[i].Set_Prefab_For_Item(prefabGameObject);

            //we assign ID for item
            items[i].SetID(i);

            //we Initialize the prefab
            items[i].InitializePrefab();

            //set current item
            items[i].IsSelected = false;
            if (i == indexOfCurrentItem){
                currentItem = items[i];
                items[i].IsSelected = true;
                items[i].SelectPrefab();            //Select current prefab
            }
        }

        isInitialized = true;
    }

    void ChangeCameraPivotTarget() {
        cameraPivotTargetPosition = currentItem.GetPosition();
    }

    void MoveCamera(){
        if (cameraPivot.transform.position != cameraPivotTargetPosition) {
            // With ItemsSlidingSpeed 5 and a 0.02-second frame, the pivot covers a tenth of the
            // remaining gap. A factor of 1 or more reaches the target at once, because Lerp
            // clamps.
            cameraPivot.transform.position = Vector3.Lerp(cameraPivot.transform.position, cameraPivotTargetPosition, Time.deltaTime * ItemsSlidingSpeed);
            // Without this snap the easing would only approach the target and never equal it, so
            // the check above would stay true.
            if (Vector3.Distance(cameraPivot.position, cameraPivotTargetPosition) < movingSnapDistance) {
                cameraPivot.position = cameraPivotTargetPosition;
            }
        }

    }

    void PlaySwipeSound(){

    }

    /// <summary>
    /// Moves to the previous item, which lies to the left. At index 0 it wraps to the last item
    /// when isLooped and otherwise stays at 0.
    /// </summary>
    public void SwipeRight(){
        indexOfCurrentItem--;
        if (indexOfCurrentItem < 0){
            if (isLooped){
                indexOfCurrentItem = items.Length - 1;
            }else{
                indexOfCurrentItem = 0;
            }
        }
        SelectNext();
        ChangeCameraPivotTarget();
    }

    /// <summary>
    /// Moves to the next item, to the right. Past the last item it wraps to 0 when isLooped and
    /// otherwise stays on the last item.
    /// </summary>
    public void SwipeLeft(){
        indexOfCurrentItem++;
        if (indexOfCurrentItem > items.Length - 1){
            if (isLooped){
                indexOfCurrentItem = 0;
            }else{
                indexOfCurrentItem = items.Length - 1;
            }
        }
        SelectNext();
        ChangeCameraPivotTarget();
    }

    public void GotoStart() {
        indexOfCurrentItem = 0;
        SelectNext();
        ChangeCameraPivotTarget();
    }

    /// <summary>
    /// Deselects the old item and selects the new one only when the index names a different item,
    /// so a clamped swipe at either end does nothing.
    /// </summary>
    void SelectNext(){
        if (items[indexOfCurrentItem] != currentItem){
            currentItem.DeselectPrefab();
            currentItem = items[indexOfCurrentItem];
            currentItem.SelectPrefab();
        }        
    }
    
    void OnDrawGizmos(){
        // Draws each item's stored position as a unit cube, with the current item in red.
        foreach (var item in items){
            Gizmos.color = Color.white;
            
            if (item == items[indexOfCurrentItem]){
                Gizmos.color = Color.red;
            }
            
            Vector3 size = new Vector3(1, 1, 1);
            Gizmos.DrawWireCube(item.GetPosition(), size);
        }
    }
}

/// <summary>
/// Inspector entry for one store item: the prefab to spawn and its extra spacing. It also holds the
/// spawned copy and that copy's INTERFACE_SlidingStoreItem component once SlidingStore attaches
/// them.
/// </summary>
[System.Serializable]
public class SlidingStoreItem{
    public string name;     //not using now

    public GameObject prefab;
    public float offset;
    
    public bool IsSelected { get; set; }

    /// <summary>
    /// Kept apart from the prefab so the store can lay items out before they are spawned.
    /// </summary>
    Vector3 position;
    Vector3 positionTarget;
    float movingSnapDistance;

    GameObject localPrefab;
    INTERFACE_SlidingStoreItem prefabItemComponent;

    /// <summary>
    /// InitializePrefab, SetID, SelectPrefab and DeselectPrefab all forward to the component found
    /// by Set_Prefab_For_Item, so that method must run first.
    /// </summary>
    public void InitializePrefab(){
        prefabItemComponent.Initialize();
    }

    public void SetID(int id){
        prefabItemComponent.SetID(id);
    }

    public void SelectPrefab(){
        prefabItemComponent.Select();
    }

    public void DeselectPrefab(){
        prefabItemComponent.Deselect();
    }

    public void HidePrefab(){
        if (localPrefab != null){
            localPrefab.SetActive(false);
        }
    }

    public void ShowPrefab(){
        localPrefab.SetActive(true);
    }

    /// <summary>
    /// Takes the spawned instance, not the asset in the prefab field, and looks up its
    /// INTERFACE_SlidingStoreItem component.
    /// </summary>
    public void Set_Prefab_For_Item(GameObject prefab){
        localPrefab = prefab;
        prefabItemComponent = prefab.GetComponent<INTERFACE_SlidingStoreItem>();
    }

    /// <summary>
    /// Stores the position and, once a prefab is attached, moves the prefab there too.
    /// </summary>
    public void SetPosition(Vector3 position){
        this.position = position;
        if (localPrefab != null){
            localPrefab.transform.position = position;
        }
    }

    public void SetPositionTarget(Vector3 positionTarget){
        this.positionTarget = positionTarget;
    }

    public void SetMovingSnapDistance(float distance){
        movingSnapDistance = distance;
    }

    public Vector3 GetPosition(){
        return position;
    }
}
