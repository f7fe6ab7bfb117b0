/*
 * Holds one touch area as two corner vectors; nothing checks that the start lies below and left of
 * the end.
 */
using UnityEngine;

//タッチ範囲（基準座標 600x1024、左下が原点）
public class TouchPoint {

	//範囲の始点（左下）
	public Vector2 startPoint;
	//範囲の終点（右上）
	public Vector2 endPoint;

	public TouchPoint(float startX, float startY, float endX, float endY){
		startPoint=new Vector2(startX,startY);
		endPoint=new Vector2(endX,endY);
	}

}
