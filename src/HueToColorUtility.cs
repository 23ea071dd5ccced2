/*
 * Builds Unity colors from an HSV vector.
 */
using UnityEngine;

public static class HueToColorUtility
{	
	/// <summary>
	/// Does no conversion: it copies the vector's x, y and z straight into r, g and b.
	/// </summary>
	public static Color GetColor2(Vector3 hsv, float a = 1f)
	{
		return new Color(hsv.x, hsv.y, hsv.z, a);
	}

	/// <summary>
	/// Expects hue in degrees and saturation and value in 0..1, and hue/60 picks the sector. For
	/// (120, 1, 1): i=2, ff=0, p=0 and t=0, which gives pure green.
	/// </summary>
	public static Color GetColor(Vector3 hsv, float a = 1f)
	{
		if (hsv.y == 0)
			return new Color(hsv.z,hsv.z,hsv.z, a);
		
			float hh = hsv.x / 60f;
		int i = (int)hh;
		float ff = hh - i;
		
		float p = hsv.z * (1 - hsv.y);
		float q = hsv.z * (1 - hsv.y * ff);
		float t = hsv.z * (1 - hsv.y * (1 - ff));
		
		Color col = new Color(0,0,0,a);
		switch(i)
		{
		case 0:
			col.r = hsv.z;
			col.g = t;
			col.b = p;
			break;
		case 1:
			col.r = q;
			col.g = hsv.z;
			col.b = p;
			break;
		case 2:
			col.r = p;
			col.g = hsv.z;
			col.b = t;
			break;
			
		case 3:
			col.r = p;
			col.g = q;
			col.b = hsv.z;
			break;
		case 4:
			col.r = t;
			col.g = p;
			col.b = hsv.z;
			break;
		// Covers sector 5 and any other index, such as 6 for a hue of 360.
		default:
			col.r = hsv.z;
			col.g = p;
			col.b = q;
			break;
		}		
		return col;
	}		
}
