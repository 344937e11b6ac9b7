using UnityEngine;
using System.Collections.Generic;
using CylaLin;
using UnityEngine.Events;

namespace CylaLin{
/// <summary>
/// One-shot builder. Start lays out the pages, then destroys its own GameObject, so none of its
/// state outlives the first frame.
/// </summary>
public class LevelsStoreInstantiator : MonoBehaviour {
	
	public LevelsType typeOfLevels;

	public float pageSpace;
	public int columns; 
	public int rows;	
	public float horizontalSpace;
	public float verticalSpace;

	public GameObject prefabOfItem;

	public UnityEvent postprocessEvent;

	private List<AbstractLevelsStoreItem> _abstractItems;

//----------------pages and items generation-----------------------
	void Start () {

		// The observer must exist before the pages are made, because every new item is handed to
		// LevelItemsObserver.instance. The pages must exist before the viewer starts, because the
		// viewer reads pages[0].
		_abstractItems = new List<AbstractLevelsStoreItem>();

		CreateObserver();
		GeneratePages();
		UnlockFirstItem();
		InitializePageViwer();
		Postprocess();
		DestroyInstantiator();
	}//end Start
//----------------------------------------------------------------

	//creating level items observer
	//----
	private void CreateObserver(){
		LevelItemsObserver.Create();	
	}//end CreateObserver	
	//----

	//methods for generating pages
	//---
	private void GeneratePages(){
		CreatePagesMatrix(GetLevelsSequence());
	}//end GeneratePages
	//---

	private LevelSummary[] GetLevelsSequence(){
		// Chicken, Hardcore and Arcade have lists here. Any other type returns null, and
		// CreatePagesMatrix then throws on _buffer.Length.
		switch( typeOfLevels ){
			case LevelsType.Chicken:
				return LevelsSequence.GetEasyLevelsSequence();
			case LevelsType.Hardcore:
				return LevelsSequence.GetHardcoreLevelsSequence();
			case LevelsType.Arcade:
				return LevelsSequence.GetEndlessLevelsSequence();
			default:
				return null;
		}
	}//end GetLevelsSequence

	//methods for creating pages
	//---
	private void CreatePagesMatrix( LevelSummary[] _buffer ){

		// The divisor is fixed at 8, not columns * rows, so the page count only comes out right
		// while the grid holds 8 cells. Example: 87 / 8 rounds up to 11 pages, 8 / 8 = 1 page.
		int numOfPages = (int)Mathf.Ceil( _buffer.Length / 8f );

		Transform parent;
		int listIndex = 0;

		//create pages
		for (int pages = 0; pages < numOfPages; pages++) {
			
			//create page
			GameObject newPage = new GameObject( "Page " + pages.ToString() );
			// Pages are spaced pageSpace apart along x. The viewer eases the follow object toward
			// these positions.
			newPage.transform.position = new Vector3(pageSpace * pages, 0, 0);
			parent = newPage.transform;
			
			//set page to page viwer
			PageViewer.instance.AddPage( newPage.transform );

			for (int row = 0; row < rows; row++) {
				for (int column = 0; column < columns; column++) {

					// The last page may be partly filled. The break only leaves the column loop,
					// so the remaining rows run again and skip at once.
					if( listIndex < _buffer.Length ){
						
						//instantiate level icon
						GameObject _loadedIcon = Instantiate( prefabOfItem, parent );
						AbstractLevelsStoreItem _loadedAbstractItem = _loadedIcon.GetComponent<AbstractLevelsStoreItem>();

						_loadedAbstractItem.Initialize( _buffer[ listIndex ] );						
						// Display number starts at 1 while the index starts at 0: the first item
						// is number 1 with index 0.
						_loadedAbstractItem.AssignItemNumber( listIndex + 1 );
						_loadedAbstractItem.AssignIndex( listIndex );

						//set position						
						_loadedIcon.transform.localPosition = new Vector3(column * horizontalSpace, -row * verticalSpace, 0);
						
						//add to list
						_abstractItems.Add( _loadedAbstractItem );
						//and give it to observer
						LevelItemsObserver.instance.AddItem( _loadedAbstractItem );

						listIndex++;

					}else{ break; }

				}//end columns
			}//end rows
			
		}//end pages

	}//end CreatePagesMatrix

	/// <summary>
	/// Each call below checks typeOfLevels, so at most one of them acts. All of them assume at
	/// least one item was created.
	/// </summary>
	private void UnlockFirstItem(){

		UnlockFirstInChickenLevels();
		UnlockFirstItemInArcadeLevels();
		UnlockFirstItemInHardcoreLevels();
	
	}//end UnlockFirstItem

	private void UnlockFirstItemInHardcoreLevels(){
		
		if( typeOfLevels == LevelsType.Hardcore ){
			
			// Hardcore only offers the first item for purchase, and only if it is still locked.
			// The other modes unlock it outright.
			PassableLevelsStoreItem passable = _abstractItems[0].GetComponent<PassableLevelsStoreItem>();
			
			if( passable != null ){
				if( passable.isUnlocked == false ){
					passable.MakeAvailableForPurchase();
				}
			}

		}
		
	}//end UnlockFirstItemInHardcoreLevels

	private void UnlockFirstItemInArcadeLevels(){
		
		if( typeOfLevels == LevelsType.Arcade ){
			_abstractItems[ 0 ].UnlockInstantly();
		}
		
	}//end UnlockFirstItemInArcadeLevels

	private void UnlockFirstInChickenLevels(){
		
		if( typeOfLevels == LevelsType.Chicken ){
			_abstractItems[0].UnlockInstantly();
		}
		
	}//end UnlockFirstInChickenLevels

	private void Postprocess(){
		if( postprocessEvent != null ){
			postprocessEvent.Invoke();
		}
	}//end Postprocess
//---

	private void InitializePageViwer(){
		PageViewer.instance.InitializePageViewer();
	}//end InitializePageViwer
	
	/// <summary>
	/// Runs after Postprocess, so listeners on postprocessEvent still see this object alive.
	/// </summary>
	private void DestroyInstantiator(){
		Destroy( this.gameObject );
	}//end DestroyInstantiator()
	
}//end LevelsStoreInstantiator

}//end CylaLin
