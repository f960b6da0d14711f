/*
 * Curve types that take a parameter t from 0 to 1 and return a point or a derivative: a quadratic
 * Bézier, a cubic Bézier and a Catmull-Rom spline through a point array. GizmoDraw draws the
 * Bézier control lines in red, the curve as 20 straight white segments, and a blue line along the
 * derivative at t. It uses Gizmos, so it must be called while gizmos are being drawn.
 */
using UnityEngine;

[System.Serializable]
public class QuadBez
{
	public Vector3 st, en, ctrl;
	public QuadBez( Vector3 st, Vector3 en, Vector3 ctrl ) { this.st = st; this.en = en; this.ctrl = ctrl; }
	public Vector3 Interp( float t )
	{
		float it = 1f-t;
		// At t=0.5 the weights are 0.25, 0.5 and 0.25.
		return it*it*st + 2f*it*t*ctrl + t*t*en;
	}
	public Vector3 Velocity( float t )
	{
		// This is the expanded form of 2(1-t)(ctrl-st)+2t(en-ctrl); at t=0 it is 2(ctrl-st).
		return (2f*st-4f*ctrl+2f*en)*t + 2f*ctrl-2f*st;
	}
	public void GizmoDraw( float t )
	{
		Gizmos.color = Color.red;
		Gizmos.DrawLine( st, ctrl );
		Gizmos.DrawLine( ctrl, en );
		
		Gizmos.color = Color.white;
		Vector3 prev = st;
		for( int i=1; i<=20; ++i )
		{
			float t0 = i/20f;
			Vector3 pt = Interp( t0 );
			Gizmos.DrawLine( pt, prev );
			prev = pt;
		}
		
		Gizmos.color = Color.blue;
		Vector3 p = Interp( t );
		Gizmos.DrawLine( p, p+Velocity(t) );
	}
}

[System.Serializable]
public class CubicBez
{
	public Vector3 st, en, ctrl1, ctrl2;
	public CubicBez( Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2 ) { this.st = st; this.en = en; this.ctrl1 = ctrl1; this.ctrl2 = ctrl2; }
	public Vector3 Interp( float t )
	{
		float it = 1f-t;
		// At t=0.5 the weights are 0.125, 0.375, 0.375 and 0.125.
		return it*it*it*st + 3f*it*it*t*ctrl1 + 3f*it*t*t*ctrl2 + t*t*t*en;
	}
	public Vector3 Velocity( float t )
	{
		// This is the derivative of Interp; at t=0 it equals 3(ctrl1-st).
		return (-3f*st + 9f*ctrl1 -9f*ctrl2 + 3f*en)*t*t
				+ (6f*st - 12f*ctrl1 + 6f*ctrl2)*t + -3f*st + 3f*ctrl1;
	}
	public void GizmoDraw( float t )
	{
		Gizmos.color = Color.red;
		Gizmos.DrawLine( st, ctrl1 ); 
		Gizmos.DrawLine( ctrl2, en );
		
		Gizmos.color = Color.white;
		Vector3 prev = st;
		for( int i=1; i<=20; ++i )
		{
			float t0 = i/20f;
			Vector3 pt = Interp( t0 );
			Gizmos.DrawLine( pt, prev );
			prev = pt;
		}
		
		Gizmos.color = Color.blue;
		Vector3 p = Interp( t );
		Gizmos.DrawLine( p, p+Velocity(t) );
	}
}

[System.Serializable]
public class CRSpline
{
	public Vector3[] pts;
	public CRSpline( params Vector3[] pts ) 
	{ 
		this.pts = new Vector3[pts.Length]; 
		// The copy keeps later changes to the caller's array from moving the spline.
		System.Array.Copy( pts, this.pts, pts.Length );
	}
	public Vector3 Interp( float t )
	{
		// Needs at least four points. The curve runs from pts[1] to pts[n-2], and the end points
		// only shape it. With 6 points, t=0.5 gives currPt 1 and u 0.5; t=1 is clamped to currPt 2
		// and u 1.
		int numSections = pts.Length - 3;
		int currPt = Mathf.Min( Mathf.FloorToInt(t * numSections), numSections -1 );
		float u = t * numSections - currPt;
		
		Vector3 a = pts[currPt];
		Vector3 b = pts[currPt+1];
		Vector3 c = pts[currPt+2];
		Vector3 d = pts[currPt+3];

		return .5f * (	(-a + 3f*b - 3f*c + d) * (u*u*u)
						+ (2f*a - 5f*b + 4f*c - d) * (u*u)
						+ (-a + c) * u
						+ 2f*b	);
	}
	public Vector3 Velocity( float t )
	{
		int numSections = pts.Length - 3;
		int currPt = Mathf.Min( Mathf.FloorToInt(t * numSections), numSections -1 );
		float u = t * numSections - currPt;
		
		Vector3 a = pts[currPt];
		Vector3 b = pts[currPt+1];
		Vector3 c = pts[currPt+2];
		Vector3 d = pts[currPt+3];
		
		// This is the derivative with respect to the local u inside the current section.
		return 	 1.5f*(-a + 3f*b - 3f*c + d)*(u*u)
				+(2f*a - 5f*b + 4f*c - d)*u
				+.5f*c - .5f*a;
	}
	public void GizmoDraw( float t )
	{
		Gizmos.color = Color.white;
		Vector3 prev = Interp( 0f );
		for( int i=1; i<=20; ++i )
		{
			float t0 = i/20f;
			Vector3 pt = Interp( t0 );
			Gizmos.DrawLine( pt, prev );
			prev = pt;
		}
		
		Gizmos.color = Color.blue;
		Vector3 p = Interp( t );
		Gizmos.DrawLine( p, p+Velocity(t) );
	}
}
