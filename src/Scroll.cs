/*
 * Runs a horizontal carousel of child cells. The cell whose left edge sits at the focus x, zmPos,
 * grows to zmProperty.Size, and its neighbours shrink back to 1 with distance. The single value
 * pos is the first cell's left edge. Move clamps pos between leftBoundary and zmPos, and
 * PlaceCells lays every child out from it, updating curIndex and curCellLerp as it goes. Update
 * turns mouse or touch input into a drag, and after release Divert tweens pos so one cell snaps
 * into focus. FloatToByIndex and RemoveCell also animate with iTween, and isLock halts movement
 * while a removal finishes.
 */
using UnityEngine;
using System.Collections;

public class Scroll : MonoBehaviour {

    /**
     * depend on background piece count
     */
    public int bgLength;
    /// <summary>
    /// Gap between neighbouring cells, in the same local units as cellLength.
    /// </summary>
    public int borderLength;

    /**
     * depend on scroll piece size
     */
    public int cellLength;

    /**
     * it provides a cell prefab to initialize the scroll child cells.
     */
    public Transform cellPrefab;

    /// <summary>
    /// Focus x: a cell whose left edge is here gets full zoom. It is also the largest value pos may
    /// take.
    /// </summary>
    private float zmPos;
    /// <summary>
    /// Distances over which zoom fades back to 1 to the left and right of zmPos; both are computed
    /// in Start.
    /// </summary>
    private float zmLeftLen;
    private float zmRightLen;
    /// <summary>
    /// Smallest pos allowed. It works out to zmPos minus one unit per extra cell, e.g. 4 cells with
    /// unitLength 120 give zmPos - 360.
    /// </summary>
    private float leftBoundary;
    private bool isDragging = false;
    public bool isClickUp = true;
    private bool isClickDown = false;
    private bool isFloating = false;
    public ZoomProperty zmProperty = new ZoomProperty();
    private Vector2 position;
    /// <summary>
    /// Latest pointer position after SimpleUtilty.adjustMouse; it is held at lastPos while
    /// multiTouch is set.
    /// </summary>
    private Vector2 devicePos;
    /// <summary>
    /// Set when a second finger lands, and cleared only once every touch has lifted.
    /// </summary>
    private bool multiTouch = false;
    private Vector2 lastPos;
    private Vector3 clickDownpos;
    /// <summary>
    /// The last Scroll to wake overwrites it.
    /// </summary>
    public static Scroll instance;

    private bool right;
    /// <summary>
    /// Left edge of the first cell, the one value that every layout starts from.
    /// </summary>
    private float pos;
    private Transform curChild;
    
    /// <summary>
    /// Index of the focused cell. PlaceCells reassigns it unless isLock is set.
    /// </summary>
    private int curIndex;
    /// <summary>
    /// Runs from 0 to 1 as the focused cell's zoom goes from halfway to full.
    /// </summary>
    private float curCellLerp = 0;
    /// <summary>
    /// Half the width of a fully zoomed cell.
    /// </summary>
    private float scaledHalf = 0;
    public bool isDiverting = false;
    /// <summary>
    /// Pitch of unzoomed cells: one cell plus one gap.
    /// </summary>
    private float unitLength = 0;

    /// <summary>
    /// Pos places the focus as a fraction of the free background width, and Size is the peak scale.
    /// LeftSide and RightSide are the minimum fade lengths as fractions of bgLength.
    /// </summary>
    public class ZoomProperty{
        public float Pos = 0.53f;
        public float Size = 1.02f;
        public float LeftSide = 0.1f;
        public float RightSide = 0.1f;
    }

    private bool totrialMode = false;
    
    public void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Pushes the carousel back 50 on z and every cell except the current one a further 10, so only
    /// the current cell stays in front; leaving trial mode moves them back.
    /// </summary>
    public void setTotrialMode(bool result){
        totrialMode = result;
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + (result ? -50 : 50));
        for (int i = 0; i < transform.childCount; ++i) {
            if (i != curIndex) {
                transform.GetChild(i).localPosition = new Vector3(transform.GetChild(i).localPosition.x, transform.GetChild(i).localPosition.y, transform.GetChild(i).localPosition.z + (result ? 10 : -10));
            }
        }
    }

    /// <summary>
    /// Works backwards so the indices stay valid. Children are detached first because Destroy only
    /// takes effect at the end of the frame, and detaching drops childCount at once.
    /// </summary>
    public void Clear() {
        for (int i = transform.childCount - 1; i >= 0; --i) {
            Transform go = transform.GetChild(i);
            go.parent = null;
            Destroy(go.gameObject);
        }
    }

    /// <summary>
    /// Detaches and destroys one cell; leftBoundary and curIndex are left as they are.
    /// </summary>
    public void ClearCell(int i){
        Transform go = transform.GetChild(i);
        go.parent = null;
        Destroy(go.gameObject);
    }
    
    public int GetChildCount(){
        return transform.childCount;
    }
    
    /// <summary>
    /// Returns null when there are no cells.
    /// </summary>
    public Transform GetCurrentCell(){
        if (transform.childCount != 0 && transform.childCount != curIndex) {
            return transform.GetChild(curIndex);
        }
        return null;
    }

    public Transform GetCellByIndex(int index){
        return transform.GetChild(index);
    }

    public int GetCurIndex() {
        return curIndex;
    }

    /// <summary>
    /// Picks the first child whose scale is at least halfway from 1 to zmProperty.Size; if none
    /// qualifies, curIndex is unchanged. The scan starts at curIndex - 1 when curIndex is 3 or
    /// more, else at 0. For example, curIndex 5 starts at 4 and curIndex 2 starts at 0.
    /// </summary>
    public void RefreshCurIndex() {
        int s = curIndex - 2 > 0 ? curIndex - 1 : 0;
        for (int i = s; i < transform.childCount; ++i) {
            Transform child = transform.GetChild(i);
            if ((child.localScale.x - 1) / (zmProperty.Size - 1) >= 0.5) {
                curIndex = i;
                break;
            }
        }
    }

    public float GetCurrentCellLerp(){
        return curCellLerp;
    }
    
    /// <summary>
    /// Appends after the last child. The new cell's left edge is that child's right edge plus
    /// borderLength, or zmPos for the first cell, and the cell is centred half its scaled width
    /// past that edge. Its scale is not set here; the next PlaceCells sets it.
    /// </summary>
    public GameObject AddCell(GameObject obj) {
        Transform t = obj.transform;
        float leftBorder = zmPos;
        if (transform.childCount > 0) {
            Transform child = transform.GetChild(transform.childCount - 1);
            leftBorder = child.localPosition.x + (child.localScale.x * cellLength) / 2 + borderLength;
        }

        float scale = GetScale(leftBorder);

        leftBorder += transform.childCount == 0 ? scaledHalf : (scale * cellLength) / 2;

        t.parent = transform;
        t.localPosition = new Vector3(leftBorder, t.localPosition.y, 0);
        ResetBoundary();
        return obj;
    }

    /// <summary>
    /// Seconds each removal tween takes.
    /// </summary>
    private float REMOVE_TIME = 1f;
    private float REMOVE_DELAY = 0.6f;
    
    /// <summary>
    /// Cell being removed. It is held until removeCellStep2 destroys it, and isLock refuses another
    /// removal until then.
    /// </summary>
    private Transform rmCell;
    private bool isLock = false;

    /// <summary>
    /// Returns false for an out-of-range index or while a removal is running. The removed cell
    /// shrinks to zero, and its tween's completion triggers the destroy.
    /// </summary>
    public bool RemoveCell(int index) {
        if (index < 0 || index >= transform.childCount || isLock) {
            Debug.Log("-----------------------------------------");
            return false;
        }
        Debug.Log("****************************************");

        isLock = true;
        rmCell = transform.GetChild(index);

        // pos and scale hold the slot being vacated. Each loop pass gives it to the next cell and
        // takes over that cell's old slot.
        Vector3 pos = new Vector3(rmCell.localPosition.x, rmCell.localPosition.y, rmCell.localPosition.z);
        Vector3 scale = new Vector3(rmCell.localScale.x, rmCell.localScale.y, rmCell.localScale.z);

        int s = 0;
        if (transform.childCount > 1) {
            // Removing the last cell slides every earlier cell one slot right. Otherwise every
            // later cell slides one slot left. Each cell takes its neighbour's old position and
            // scale. A first or last current cell has no neighbour to slide into its slot and
            // keeps its own cell.
            if (transform.childCount - 1 == index) {
                // For example, removing index 4 of 5 with curIndex 4 leaves curIndex 3.
                if (curIndex > 0) {
                    --curIndex;
                }
                s = index - 1;
                for (; s >= 0; --s) {
                    Transform t = transform.GetChild(s);
                    Vector3 p = new Vector3(t.localPosition.x, t.localPosition.y, t.localPosition.z);
                    Hashtable action = new Hashtable();
                    action.Add("x", pos.x);
                    action.Add("y", pos.y);
                    action.Add("z", pos.z);
                    action.Add("time", REMOVE_TIME);
                    action.Add("islocal", true);
                    iTween.MoveTo(t.gameObject, action);
                    pos = new Vector3(p.x, p.y, p.z);

                    Vector3 sca = new Vector3(t.localScale.x, t.localScale.y, t.localScale.z);
                    action = new Hashtable();
                    action.Add("time", REMOVE_TIME);
                    action.Add("scale", new Vector3(scale.x, scale.y, scale.z));
                    iTween.ScaleTo(t.gameObject, action);
                    scale = new Vector3(sca.x, sca.y, sca.z);
                }
            }
            else {
                s = index + 1;
                for (; s < transform.childCount; ++s) {
                    Transform t = transform.GetChild(s);
                    Vector3 p = new Vector3(t.localPosition.x, t.localPosition.y, t.localPosition.z);
                    Hashtable action = new Hashtable();
                    action.Add("x", pos.x);
                    action.Add("y", pos.y);
                    action.Add("z", pos.z);
                    action.Add("time", REMOVE_TIME);
                    action.Add("islocal", true);
                    iTween.MoveTo(t.gameObject, action);
                    pos = new Vector3(p.x, p.y, p.z);

                    Vector3 sca = new Vector3(t.localScale.x, t.localScale.y, t.localScale.z);
                    action = new Hashtable();
                    action.Add("time", REMOVE_TIME);
                    action.Add("scale", new Vector3(scale.x, scale.y, scale.z));
                    iTween.ScaleTo(t.gameObject, action);
                    scale = new Vector3(sca.x, sca.y, sca.z);
                }
                if (curIndex < transform.childCount - 1) {
                    ++curIndex;
                }
                else {
                    --curIndex;
                }
            }
        }

        // Offset 1 on z from the cells sliding into its place.
        rmCell.localPosition = new Vector3(rmCell.localPosition.x, rmCell.localPosition.y, rmCell.localPosition.z + 1);
        Hashtable act = new Hashtable();
        act.Add("scale", new Vector3(0, 0, 1));
        act.Add("time", REMOVE_TIME);
        // iTween calls removeCellStep2 on this carousel, not on the cell, when the shrink ends.
        act.Add("oncomplete", "removeCellStep2");
        act.Add("oncompletetarget", gameObject);
        iTween.ScaleTo(rmCell.gameObject, act);
        return true;
    }

    /// <summary>
    /// Runs after the shrink. It detaches and destroys the cell, recomputes leftBoundary for the
    /// smaller count, re-picks curIndex from the scales, then clears isLock so Update moves cells
    /// again.
    /// </summary>
    private void removeCellStep2() {
        rmCell.transform.parent = null;
        DestroyObject(rmCell.gameObject);
        ResetBoundary();
        RefreshCurIndex();
        isLock = false;
    }

    // Use this for initialization
    void Start ()
    {
        // For example, cellLength 100, borderLength 20 and Size 1.02 give scaledHalf 51 and
        // unitLength 120.
        scaledHalf = cellLength * zmProperty.Size / 2;
        unitLength = cellLength + borderLength;
        float unitRightLength = unitLength;
        float shortLength = zmProperty.Size * cellLength + borderLength;
        // Places the focus within the free width (bgLength minus both borders minus one zoomed
        // cell) at fraction Pos, shifted so the background centre is 0. For example, bgLength
        // 1000, borders 20, cellLength 100, Size 1.02 and Pos 0.53 give 858 * 0.53 - 480 = -25.26.
        zmPos = ((bgLength - (borderLength + borderLength) - zmProperty.Size * cellLength) * zmProperty.Pos) - (bgLength - borderLength * 2) / 2f ;
        // Each fade length is at least one pitch: unzoomed on the left, zoomed on the right. The
        // LeftSide or RightSide share of bgLength is used instead when that is larger. For
        // example, 120/1000 = 0.12 exceeds 0.1, so 120 is kept.
        zmLeftLen = unitRightLength / bgLength > zmProperty.LeftSide ? unitRightLength : zmProperty.LeftSide * bgLength;
        zmRightLen = shortLength / bgLength > zmProperty.RightSide ? shortLength : zmProperty.RightSide * bgLength;
        pos = zmPos;

        // Lays out from pos = zmPos, so the first cell starts in focus.
        PlaceCells(zmPos);
        ResetBoundary();
        // Divert reads child 0, so it needs at least one cell.
        if (transform.childCount > 0) {
            Divert();
        }
        curCellLerp = 1;
    }

    /// <summary>
    /// The zoomed half-width terms cancel, leaving zmPos - unitLength * (childCount - 1); with no
    /// children this lands one unit right of zmPos.
    /// </summary>
    private void ResetBoundary() {
        leftBoundary = zmPos + (zmProperty.Size * cellLength) / 2f - unitLength * (transform.childCount - 1) - scaledHalf;
    }

    // Update is called once per frame
    void Update ()
    {
        // A press counts only when no hit collider is more than 0.11 lower on z than this object,
        // so colliders layered in front of the carousel take the click.
        if (Input.GetMouseButtonDown(0)) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit[] hits = Physics.RaycastAll(ray, 100);
            float z = transform.position.z;
            for (int i = 0; i < hits.Length; ++i) {
                RaycastHit hit = hits[i];
                if (hit.collider.transform.position.z + 0.11 < z) {
                    z = hit.collider.transform.position.z;
                }
            }
            if (z == transform.position.z) {
                OnClickDown();
            }
        }else if(Input.GetMouseButtonUp(0)){
            OnClickUp();
        }

       

        // With no cells, or while a removal runs, all movement is skipped; the click handling
        // above still runs.
        if (transform.childCount == 0 || isLock) {
            return;
        }

        UpdateDevicePos();
        Float();

        // Trial mode still lets the carousel settle but blocks dragging.
        if (!totrialMode)
            Drag();

        if (IsOutOfSide()) {

        }
    }

    /// <summary>
    /// On desktop the position follows the mouse every frame. On handheld it follows a single
    /// touch, and once a second finger lands it freezes at the last value until all fingers lift.
    /// </summary>
    private void UpdateDevicePos(){
        if(SystemInfo.deviceType == DeviceType.Desktop){
            devicePos = SimpleUtilty.adjustMouse(Input.mousePosition);
        }
        else if(SystemInfo.deviceType == DeviceType.Handheld){
            if(multiTouch){
                devicePos = lastPos;
                if (Input.touchCount == 0) {
                    multiTouch = false;
                }
            }
            else{
                if (Input.touchCount > 1) {
                    multiTouch = true;
                    lastPos = devicePos;
                }

                if (Input.touchCount == 1) {
                    devicePos = SimpleUtilty.adjustMouse(Input.GetTouch(0).position);
                }
            }
        }
    }

    /// <summary>
    /// True when the first cell's left edge is more than 10 right of zmPos, or the last cell's is
    /// more than 10 left of it.
    /// </summary>
    private bool IsOutOfSide(){
        return GetCellLeft(transform.GetChild(               0)) > zmPos + 10 || 
               GetCellLeft(transform.GetChild(transform.childCount - 1)) < zmPos - 10;
    }
    
    private float GetCellLeft(Transform child)
    {
        return child.transform.localPosition.x - cellLength * child.transform.localScale.x / 2;
    }
    
    /// <summary>
    /// Records the press point as the drag origin, stops any tween on this object, and clears the
    /// diverting and floating flags so the drag takes over.
    /// </summary>
    private void OnClickDown(){
        clickDownpos = Input.mousePosition;
        
        UpdateDevicePos();
        position.Set(devicePos.x, devicePos.y);

        iTween.Stop(gameObject);
        isClickDown = true;
        isDiverting = false;
        isFloating = false;
        isClickUp = false;
    }

    /// <summary>
    /// right records whether the pointer was released right of where it pressed; Divert uses it to
    /// choose which cell to snap to.
    /// </summary>
    void OnClickUp()
    {
        if(Input.mousePosition.x > clickDownpos.x){
            right = true;
        }
        else
        {
            right = false;
        }

        if (isClickDown && transform.childCount != 0) {
            int di = GetSelectedIndex();
            if (di == curIndex && isClickDown) {
                if ("maps" == this.gameObject.tag) {
                }
            }
            else if (di != curIndex && di != -1 && !totrialMode) {
            }
        }

        // isClickUp stays false while dragging; Float sets it when the drag ends.
        isClickDown = false;
        if (!isDragging) {
            isClickUp = true;
        }
    }

    /// <summary>
    /// Converts the pointer to world space relative to this object and compares it with the focused
    /// cell's horizontal extent. Outside that extent, only the cells on that side are searched.
    /// </summary>
    private int GetSelectedIndex() {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.x -= transform.position.x;
        mousePos.y -= transform.position.y;
        curChild = transform.GetChild(curIndex);

        float a = curChild.localScale.x * cellLength / 2;

        if (mousePos.x < (curChild.localPosition.x - a)) {
            return _GetSelectedIndex(mousePos, -1);
        }
        else if (mousePos.x > (curChild.localPosition.x + a)) {
            return _GetSelectedIndex(mousePos, 1);
        }
        else {
            return curIndex;
        }
    }

    private int _GetSelectedIndex(Vector2 mousePosInWorld, int direction) {
        // scope bounds the search. With 6 children and curIndex 2, rightward checks indices 3 to 5
        // and leftward checks 1 and 0. It returns -1 when no cell's square of side scale times
        // cellLength holds the point.
        int scope = direction == 1 ? transform.childCount - curIndex : curIndex + 1;
        for (int i = 1; i < scope; ++i) {
            int offset = i * direction;
            Transform child = transform.GetChild(curIndex + offset);
            float half = child.localScale.x * cellLength / 2;
            if (mousePosInWorld.x >= child.localPosition.x - half) {
                if (mousePosInWorld.x <= child.localPosition.x + half) {
                    if (mousePosInWorld.y >= child.localPosition.y - half) {
                        if (mousePosInWorld.y <= child.localPosition.y + half) {
                            return curIndex + offset;
                        }
                    }
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// The test passes when nothing is pressed on desktop, or on handheld when the only touch has
    /// ended or none remain and multiTouch is clear. If a drag just ended, the focused cell is not
    /// at full zoom, and no divert or float is running, Divert snaps it. isDragging is then
    /// cleared.
    /// </summary>
    private void Float(){
        if( ( ( SystemInfo.deviceType == DeviceType.Desktop ) &&
               !Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0)
            ) ||
            ( ( SystemInfo.deviceType == DeviceType.Handheld ) &&
              ( ( ( Input.touchCount == 1 ) &&
                  ( Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled ) ) ||
                ( Input.touchCount == 0 ) ) &&  
              !multiTouch
            )
          )
           
        {
            if( isDragging && 
                !isDiverting && 
                !isFloating )
            {
                if (Mathf.Abs(transform.GetChild(curIndex).localScale.x - zmProperty.Size) > 0.001f)
                {
                    isClickUp = true; //dragging is complete, need touch the target cell to Divert
                    Divert();
                }
            }
            isDragging = false;
        }
          
    }

    /// <summary>
    /// Dragging starts only once the pointer is more than 30 units from the origin. After that,
    /// each step shifts pos by the x change and resets the origin, so motion is incremental. For
    /// example, origin x 100 and pointer x 140 move pos by 40.
    /// </summary>
    private void Drag(){
        if (isDragging || isClickDown) {
            if (Mathf.Sqrt((position.x - devicePos.x) * (position.x - devicePos.x) + (position.y - devicePos.y) * (position.y - devicePos.y)) > 30) {
                if((SystemInfo.deviceType == DeviceType.Handheld && Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Moved && !multiTouch) || 
                   (SystemInfo.deviceType == DeviceType.Desktop)){
                    isClickDown = false;
                    isDragging = true;
                    Move( (devicePos.x - position.x));
                    position.Set(devicePos.x, devicePos.y);
                }
            }
        }
    }
    /**
     * @param {offset} The offset of the cell.
     * @return {boolean}
     */
    private bool Move(float offset){
        // Returns true only when pos + offset lies within [leftBoundary, zmPos]; otherwise pos is
        // pinned to the nearer end. For example, with zmPos 0 and pos -10, an offset of 30 pins
        // pos at 0 and returns false.
        float tmpPos = pos + offset;

        bool result = false;
        if (tmpPos > zmPos) {
            pos = zmPos;
        }
        else if (tmpPos < leftBoundary) {
            pos = leftBoundary;
        } else {
            pos = tmpPos;
            result = true;
        }

        PlaceCells(pos);
        return result;
    }

    /// <summary>
    /// Glides the leftover pointer offset down to 0 with easeOutCubic. Each tweened value is passed
    /// to Move as an offset, so the motion accumulates. Offsets under 10 either way finish at once.
    /// </summary>
    private void FloatForwards(){
        isFloating = true;
        float dis = devicePos.x - position.x;

        if ( ( dis < 10 && dis >= 0) ||
             ( dis > -10 && dis <= 0)) {
            CompleteForwards();
        }
        else {
            Hashtable action = new Hashtable();
            action.Add("from", dis);
            action.Add("to", 0);
            action.Add("onupdate", "UpdateForwards");
            action.Add("onComplete", "CompleteForwards");
            action.Add("easetype", "easeOutCubic");
            iTween.ValueTo(gameObject, action);
        }    
    }

    /// <summary>
    /// Stops once the value is within 0.1 of zero (but not exactly zero), or once Move clamps at an
    /// end.
    /// </summary>
    private void UpdateForwards(float fValue){
        if (fValue < 0.1 && fValue > 0 ||
            (fValue > -0.1 && fValue < 0) ||
            !Move(fValue)) {
            iTween.Stop(gameObject);
            isFloating = false;
        }
    }

    private void CompleteForwards(){
        isFloating = false;
    }

    /// <summary>
    /// Tweens pos over 0.125 s so the given cell reaches focus. The distance runs from the cell's
    /// centre to zmPos + cellLength/2 when moving left (index &lt; curIndex), else to zmPos + Size
    /// * cellLength - cellLength/2. For example, zmPos 0, cellLength 100, Size 1.02 and centre 250
    /// moving right give 52 - 250 = -198. isFloating keeps Float from diverting mid-tween.
    /// </summary>
    public void FloatToByIndex(int index){
        iTween.Stop(gameObject);
        Transform child = transform.GetChild(index);

        float distance = index < curIndex ? zmPos + cellLength / 2f - child.localPosition.x : zmPos + cellLength * zmProperty.Size - cellLength / 2f - child.localPosition.x;
        isDiverting = false;
        isFloating = true;
        Hashtable action = new Hashtable();
        action.Add("from", pos);
        action.Add("to", pos + distance);
        action.Add("time", 0.125f);
        action.Add("onupdate", "UpdateFloatTo");
        action.Add("oncomplete", "CompleteForwards");
        action.Add("easetype", iTween.EaseType.easeOutCubic);
        iTween.ValueTo(gameObject, action);
    }

    /// <summary>
    /// Moves by the difference, so pos follows the tween while Move's clamp still applies.
    /// </summary>
    private void UpdateFloatTo(float value){
        Move(value - pos);
    }

    /// <summary>
    /// Snaps the carousel after a drag. di is how many unit pitches separate the first cell's left
    /// edge from zmPos; for example, a gap of 300 with pitch 120 gives di 2. ratio is that cell's
    /// gap to zmPos over zmLeftLen. A rightward drag keeps di unless ratio reaches 0.95, and a
    /// leftward drag advances to di + 1 unless ratio is at most 0.05. pos then tweens by the chosen
    /// cell's gap.
    /// </summary>
    private void Divert() {
        Transform child = transform.GetChild(0);
        float initDis = GetLeftBoundary( child ); 
        float curDis = zmPos - initDis;

        int di = (int)(curDis / (cellLength + borderLength));

        child = transform.GetChild(di);
        curChild = child;
        curDis = GetDif(child);

        float ratio = curDis / zmLeftLen;

        // A ratio of 0, or of 1 or more, counts as already aligned, so no tween starts.
        if(ratio == 0 || 1- ratio < 0.0001)
        {
            curIndex = di;
            curChild = transform.GetChild(di);
            return;      
        }

        isDiverting = true;

        if(right)
        {
            if(ratio < 0.95f)
            {
                curIndex = di;
                curChild = child;
            }
            else
            {
                curIndex = di = di + 1;
                curChild = transform.GetChild(di);
                curDis = GetDif(curChild);
            }
        }
        else
        {
            if(ratio > 0.05f){
                curIndex = di = di + 1;
                curChild = transform.GetChild(di);
                curDis = GetDif(curChild);
            }
            else
            {
                curIndex = di;
                curChild = child;
            }
        }
        // When the chosen cell starts right of zmPos its gap is negative and is rescaled from
        // zmRightLen to unitLength. For example, -61 with zmRightLen 122 and unitLength 120
        // becomes -60.
        if (zmPos < GetLeftBoundary(curChild)) {
            curDis = curDis / zmRightLen * unitLength;
        }

        // "To" is a parameter to be determined by the cell ratio.
        Hashtable action = new Hashtable();
        action.Add("from", pos);
        action.Add("to", pos + curDis);
        action.Add("time", 0.125f);
        action.Add("easeType", "easeOutCubic");
        action.Add("onupdate", "UpdateDiverting");
        action.Add("oncomplete", "CompleteDiverting");
        iTween.ValueTo(gameObject, action);
        
    }
    
    /// <summary>
    /// Sets pos directly, so unlike Move this path applies no clamp.
    /// </summary>
    private void UpdateDiverting(float v){
        pos = v;
        PlaceCells(pos);
    }
    private void CompleteDiverting(){
        isDiverting = false;
    }

    private float GetLeftBoundary(Transform child){
        return (child.localPosition.x - child.localScale.x * cellLength / 2);
    }

    /// <summary>
    /// Positive when the cell's left edge lies left of zmPos.
    /// </summary>
    private float GetDif(Transform child){
       return (zmPos - GetLeftBoundary(child));
    }
    
    /**
     * @param: The positions for all cells.
     * @return: null
     */
    private void PlaceCells(float tmpPos) {
        // Walks the cells left to right from tmpPos. Each cell's scale comes from where its left
        // edge falls, the cell is centred half its scaled width past that edge, and the next edge
        // is this edge plus the scaled width plus borderLength. Every cell at least halfway to
        // full zoom claims curIndex, so the last one wins, and sets curCellLerp. For example, Size
        // 1.02 and scale 1.015 give ratio 0.75 and lerp 0.5.
        float scale;
        if (transform.childCount > 0) {
            for (int i = 0; i < transform.childCount; ++i) {
                Transform child = transform.GetChild(i);
                float leftBorder = tmpPos ;
                scale = GetScale(leftBorder);
                float ratio = (scale - 1) / (zmProperty.Size - 1);
                if (ratio >= 0.5) {
                    if (curIndex != i && !isLock) {
                        curIndex = i;
                    }
                    curCellLerp = (float)(ratio - 0.5) * 2f;
                }
                leftBorder += cellLength / 2f * scale ;
                child.transform.localScale = new Vector3(scale, scale, child.transform.localScale.z);
                // In trial mode the other cells sit at z 10, matching setTotrialMode; otherwise
                // every cell sits at 0.
                child.transform.localPosition = new Vector3(leftBorder, child.transform.localPosition.y, (totrialMode && curIndex != i) ? 10 : 0);
                tmpPos += cellLength * scale + borderLength;
            }
        }
    }

    
    /**
     * @param {curPos} The start position of a cube in world coordinate.
     * @return {float} The current scale size of this cell.
     */
    private float GetScale(float curPos) {
        // Linear falloff: full Size at zmPos, dropping to 1 at zmLeftLen to the left or zmRightLen
        // to the right. For example, Size 1.02, zmLeftLen 120 and an edge 60 left of focus give 1
        // + 0.5 * 0.02 = 1.01.
        float d = zmPos - curPos;
        float a = Mathf.Abs(d);
        float curScale = 1;
        if (d > 0 && a < zmLeftLen)
        {
            curScale += (1 - a / zmLeftLen) * (zmProperty.Size - 1);
        }
        else if ( d < 0 && a < zmRightLen )
        {
            curScale += (1 - a / zmRightLen) * (zmProperty.Size - 1);        
        }
        // A d of exactly 0 matches neither branch above, so full size is set here.
        if( d == 0)
        {
            curScale = zmProperty.Size;       
        }
        return curScale;
    }    
}
