/*
 * Pages through a seven-page index. Start shows page 1, and Update turns a release of the prev or
 * next button into a page step. checkIndexPage hides every page, shows the current one and writes
 * its "n / 7" label.
 */
using UnityEngine;

[System.Serializable]
public class ItemIndexScroll : MonoBehaviour{
	
	public Button prevButton, nextButton;
	public exSpriteFont pageText;
	
	private int indexPage = 1;
	private bool pressed = false;
	
	public GameObject page1, page2, page3, page4, page5, page6, page7;
	
	public void Start(){
		checkIndexPage();
	}
	
	public void Update(){
		// A press is latched when either button begins, so a release counts only after a press.
		// Steps are clamped to pages 1–7, and the latch clears even when the step is refused at an
		// end.
		if(prevButton.began==true || nextButton.began==true){
			pressed=true;
		}
		
		if(pressed==true){
			if(prevButton.ended==true){
				if(indexPage>1){
					indexPage--;
					checkIndexPage();
				}
				pressed=false;
			}
			if(nextButton.ended==true){
				if(indexPage<7){
					indexPage++;
					checkIndexPage();
				}
				pressed=false;
			}
		}
	}
	
	public void checkIndexPage(){
		// Deactivates all seven pages first so that only one page stays visible.
		page1.SetActiveRecursively(false);
		page2.SetActiveRecursively(false);
		page3.SetActiveRecursively(false);
		page4.SetActiveRecursively(false);
		page5.SetActiveRecursively(false);
		page6.SetActiveRecursively(false);
		page7.SetActiveRecursively(false);

		if(indexPage==1){
			page1.SetActiveRecursively(true);
			pageText.text = "1 / 7";
		}else if(indexPage==2){
			page2.SetActiveRecursively(true);
			pageText.text = "2 / 7";
		}else if(indexPage==3){
			page3.SetActiveRecursively(true);
			pageText.text = "3 / 7";
		}else if(indexPage==4){
			page4.SetActiveRecursively(true);
			pageText.text = "4 / 7";
		}else if(indexPage==5){
			page5.SetActiveRecursively(true);
			pageText.text = "5 / 7";
		}else if(indexPage==6){
			page6.SetActiveRecursively(true);
			pageText.text = "6 / 7";
		}else if(indexPage==7  ){
			page7.SetActiveRecursively(true);
			pageText.text = "7 / 7";
		}
	}
 
}
