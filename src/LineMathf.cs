/*
 * Static geometry helpers. One finds the nearest point on a line segment to a position. The other
 * gives the signed angle between two directions around a world up axis, plus a corner vector along
 * their bisector. The segment query also leaves its distances, which endpoint was closer and the
 * forward distance in public static fields, so each call overwrites what the previous one left
 * there.
 */
using UnityEngine;
using System;
public class LineMathf : MonoBehaviour
{


	public static float distance1 = 0;
	public static float distance2;
	public static bool closeFirstPoint;
	public static Vector3 closePoint1, closePoint2;
	private static  float angle;
	public static float nearstForwardDistance;
	public static Vector3 GetNearstPointInSegment(Vector3 targetPosition,Vector3 segmentPoint1, Vector3 segmentPoint2){
		//获取 线点最近的点
		distance1 = Vector3.Distance (targetPosition, segmentPoint1);
		distance2 = Vector3.Distance (targetPosition, segmentPoint2);
		closeFirstPoint = distance1 <= distance2;
		closePoint1 = closeFirstPoint ? segmentPoint1 : segmentPoint2;
		closePoint2 = closeFirstPoint ? segmentPoint2 : segmentPoint1;
		Vector3 dic=(closePoint2 - closePoint1);

		angle = Vector3.Angle(targetPosition - closePoint1, dic);
		// An angle of 90 or more at the nearer endpoint means the projection falls outside the
		// segment on that side, so the endpoint itself is nearest.
		if (angle >= 90) {
			return closePoint1;
		}
		// The swap keeps distance1 as the distance to closePoint1 when the second segment point
		// was the closer one.
		if (!closeFirstPoint) {
			float distanceTemp = distance2;
			distance2 = distance1;
			distance1 = distanceTemp;
		}
		
		// Projection length along the segment from closePoint1, e.g. distance1 5 at 60 degrees
		// gives 5 × 0.5 = 2.5.
		nearstForwardDistance = Mathf.Cos(Mathf.Deg2Rad * angle) * distance1;
		return closePoint1 + dic.normalized * nearstForwardDistance;


	}

	public static float GetVectorRightCenterVector(Vector3 worldUp,Vector3 prePosition, Vector3 currentPosition, Vector3 nextPosition, ref Vector3 rightCornerDirection) {

		//获取 三点的角度
		//根据三点的向量与世界向量获取角度
		Vector3 preDirection = prePosition - currentPosition;
		Vector3 nextDirection = nextPosition - currentPosition;
		return GetVectorRightCenterVector(worldUp,preDirection, nextDirection, ref rightCornerDirection);

	}


	public static float GetVectorRightCenterVector(Vector3 worldUp,Vector3 preDirection, Vector3 nextDirection, ref Vector3 rightCornerDirection) {

		//获取 三点的角度
		//根据三点的向量与世界向量获取角度
		preDirection.Normalize ();
		nextDirection.Normalize ();
		float angle=GetAngle(worldUp, preDirection, nextDirection);
		if (angle != 0 && angle != 180) {

			//求角度平分线、
			//Mathf.Sin()求单位向量长度
			float cornerLength = Math.Sign (angle) / Mathf.Sin (Mathf.Abs (angle / 2) * Mathf.Deg2Rad);
			rightCornerDirection = (preDirection + nextDirection) / 2;
			rightCornerDirection = rightCornerDirection.normalized;
			rightCornerDirection = rightCornerDirection * cornerLength;

		} else {


			// Straight or fully folded directions have no bisector, so the perpendicular to
			// worldUp and nextDirection is used; at 180 degrees it is flipped.
			rightCornerDirection = Vector3.Cross(worldUp,nextDirection);

			if (angle > 90f) {
				rightCornerDirection = rightCornerDirection * -1f;
			}
		}

		return angle;
	}
	public static float GetAngle(Vector3 worldUp, Vector3 preDirection, Vector3 nextDirection) {
		//根据当前坐标轴获取角度与法线方向是否相同
		float angle = Vector3.Angle(preDirection, nextDirection);
		// Collinear directions give a zero cross product, so the sign is only applied strictly
		// between 0 and 180.
		if (angle > float.Epsilon && angle < 180f) {
			Vector3 axis = Vector3.Cross(preDirection, nextDirection);
			float y = Vector3.Angle(axis, worldUp);
			// The angle is negative when the turn axis points away from worldUp, e.g. +90 for one
			// turn and -90 for its mirror.
			if (y > 90) {
				angle *= -1;
			}
		}
		return angle;
	}
}
