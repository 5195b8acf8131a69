/*
 * Passes mouse hover and click on one menu item to MainMenu, using this item's fixed selection
 * index.
 */
using UnityEngine;

public class SelectionHover : MonoBehaviour
{
	public int selectionIndex = 0;
	public MainMenu mainMenu;
	public void  OnMouseEnter (){
		mainMenu.SelectionHoverOver(selectionIndex);
	}

	public void  OnMouseDown (){
		mainMenu.SelectionDown(selectionIndex);		
	}

}
