 using UnityEngine;
 
public static class my_oldGUI_scripts {
    public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect contentRect, bool useHorizontal, bool useVertical, GUIStyle hStyle, GUIStyle vStyle) {
        //creates a Vector to store the sizes of the horizontal and vertical scroll bar (width and height respectively)
        Vector2 scrollBarSizes = new Vector2(hStyle.CalcSize(GUIContent.none).y, vStyle.CalcSize(GUIContent.none).x);

        //create a new Rect that describes the position of the ScrollView's frame
        Rect outterRect = position;

        //check to see if horizontal scroll bar is being used
        if (useHorizontal)
            //if yes, we need to make the sized height of the view area smaller so that it can house the horizontal scroll bar
            outterRect.height -= scrollBarSizes.x;
 
        //if vertical scroll bar is being used...
        if (useVertical)
            //...make the sized width of the view area smaller so that it can house the vertical scroll bar
            outterRect.width -= scrollBarSizes.y;
 
        //if horizontal scroll bar is being used...
        if (useHorizontal)
        {
            //create a rect that defines the position of the horizontal scroll bar
            Rect hRect = new Rect(position.x, position.y + outterRect.height, outterRect.width, scrollBarSizes.x);
 
            //let GUI.HorizontalScrollbar() display the horizontal scroll bar and retrieve the scroll position (in respect to the x-axis)
            //so we can display that section of the ScrollView's content
            scrollPosition.x = GUI.HorizontalScrollbar(hRect, scrollPosition.x, outterRect.width, 0, contentRect.width);
        }
 
        //if vertical scroll bar is being used...
        if (useVertical)
        {
            //create a rect that defines the position of the vertical scroll bar
            Rect vRect = new Rect(position.x + outterRect.width, position.y, scrollBarSizes.y, outterRect.height);
 
            //let GUI.VerticalScrollbar() display the vertical scroll bar and retrieve the scroll position (in respect to the y-axis)
            //so we can display that section of the ScrollView's content
            scrollPosition.y = GUI.VerticalScrollbar(vRect, scrollPosition.y, outterRect.height, 0, contentRect.height);
        }
 
       //create the frame for the ScrollView
        GUI.BeginGroup(outterRect);
 
        //offset the contentRect by the scroll position so the scrolled section is displayed
        contentRect.x = -scrollPosition.x;
        contentRect.y = -scrollPosition.y;
 
        //create the rect where we'll display the content data
        GUI.BeginGroup(contentRect);
 
        return scrollPosition;
    }
 
    //same function as above, but uses UnityEngine.GUI.skin's standard style for both scroll bars
    public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect contentRect, bool useHorizontal, bool useVertical) {
        return BeginScrollView(position, scrollPosition, contentRect, useHorizontal, useVertical, GUI.skin.horizontalScrollbar, GUI.skin.verticalScrollbar);
    }
 
     //when done use this function so that ending the frame and content rects are done properly
    public static void EndScrollView() {
        GUI.EndGroup (); //end the content rect group
        GUI.EndGroup (); //end the frame rect group
    }
  }
