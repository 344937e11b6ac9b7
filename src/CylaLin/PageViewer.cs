/*
 * Keeps an ordered list of page transforms and a current index, and each frame eases followObject
 * toward the current page's position. The store instantiator calls AddPage from its Start and then
 * InitializePageViewer, so at least one page must exist by then. GoLeft and GoRight clamp the
 * index; at either end they fire eventOnEndOfPages, otherwise they play a swipe sound. Every page
 * change refreshes the arrows and the "n / total" label before eventOnChangePage is invoked.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

namespace CylaLin{
	public class PageViewer : MonoBehaviour {

		public UnityEvent eventOnEndOfPages;
		public UnityEvent eventOnChangePage;

		public static PageViewer instance;

		public List<Transform> pages;

		//current tracking page
		//---
		private Transform currentPage;
		public int currentIndex;
		public Transform followObject;

		public float speedOfFollow;
		//---
	
		public GameObject arrowLeft;
		public GameObject arrowRight;
	
		public TextMesh labelPages;
		
		/// <summary>
		/// The list is created in Awake, which runs before any Start, so it exists before the
		/// instantiator's Start adds pages to it.
		/// </summary>
		void Awake(){
			Singleton();
			InitializePages();
		}//end Awake
		
		void Singleton(){
			instance = this;
		}//end Singleton
		
		void InitializePages(){
			pages = new List<Transform>();
		}//end InitializePages
		
		public void InitializePageViewer(){
			SetStartingPage();
			CallEventOnChangePage();
		}//InitializePageViewer
		
		private void SetStartingPage(){
			currentIndex = 0;
			// Throws if no page was added before InitializePageViewer was called.
			currentPage = pages[ currentIndex ];
		}//end SetStartingPage

		/// <summary>
		/// Moves followObject to the page at once instead of letting Update ease it there. An index
		/// at or past Count is ignored and fires no event.
		/// </summary>
		public void GoToPage( int index ){

			if( index < pages.Count ){
				currentIndex = index;
				currentPage = pages[ currentIndex ];

				CallEventOnChangePage();

				followObject.position = currentPage.position;
			}

		}//end GoToPage

		/// <summary>
		/// Example: at index 0 the decrement gives -1, which is clamped back to 0. The end-of-pages
		/// event fires instead of the swipe sound, and the change event still follows.
		/// </summary>
		public void GoLeft(){
		
			currentIndex--;
			
			if (currentIndex < 0) {
				currentIndex = 0;
				CallEventOnEndOfPagesEvent();
			}else{
				PlaySwipeSound();
			}
			
			currentPage = pages[ currentIndex ];

			CallEventOnChangePage();
			
		}//end GoLeft
		
		/// <summary>
		/// Example with 11 pages: at index 10 the increment gives 11, which is greater than 10, so
		/// the index stays at 10 and the end-of-pages event fires.
		/// </summary>
		public void GoRight(){

			currentIndex++;
				
			if( currentIndex > pages.Count - 1 ){
				currentIndex = pages.Count - 1;
				CallEventOnEndOfPagesEvent();
			}else{
				PlaySwipeSound();
			}

			currentPage = pages[ currentIndex ];
			
			CallEventOnChangePage();
					
		}//end GoRight

		private void PlaySwipeSound(){
			AudioController.instance.PlaySwipe();
		}//end PlaySwipeSound
	
		private void CallEventOnEndOfPagesEvent(){
			if( eventOnEndOfPages != null ){
				eventOnEndOfPages.Invoke();
			}
		}//end CallEventOnEndOfPagesEvent
		
		private void CallEventOnChangePage(){
			OnChangePage();

			if( eventOnChangePage != null ){
				eventOnChangePage.Invoke();
			}
		}//end CallEventOnChangePage
		
		public void AddPage( Transform _page ){		
			pages.Add( _page );		
		}//end AddPage
		
		void Update(){	
			FollowObject();		
		}//end Update
		
		private void FollowObject(){		
			if( currentPage != null ){
				// Vector3.Lerp clamps t to 0..1, so each frame closes a fraction deltaTime *
				// speedOfFollow of the remaining gap. At 60 fps with a speed of 6 that is about
				// 10%, and a t of 1 or more snaps straight onto the page.
				followObject.transform.position = Vector3.Lerp( followObject.transform.position, currentPage.position, Time.deltaTime * speedOfFollow );
			}		
		}//end FollowObject

		public void OnChangePage(){
			UpdateArrows();
			AssignLabelPages();
		}//end OnChangePage
	
		private void UpdateArrows(){
			UpdateLeftArrow();
			UpdateRightArrow();
		}//end UpdateArrows
		
		private void UpdateLeftArrow(){
			if (instance.currentIndex > 0) {
				arrowLeft.SetActive( true );
			}else{
				arrowLeft.SetActive( false );
			}
		}//end UpdateLeftArrow
		
		private void UpdateRightArrow(){
			// With a single page both arrows are hidden, because index 0 is neither above 0 nor
			// below Count - 1.
			if (instance.currentIndex < instance.pages.Count - 1) {
				arrowRight.SetActive( true );
			}else{
				arrowRight.SetActive( false );
			}
		}//end UpdateRightArrow

		private void AssignLabelPages(){			
			// The index is 0-based, so index 0 of 11 pages shows "1 / 11".
			labelPages.text = ( instance.currentIndex + 1 ).ToString() + " / " + instance.pages.Count.ToString();			
		}//end AssignLabelPages
	
	}//end PageViewer

}//end CylaLin
