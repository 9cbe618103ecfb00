/*
 * Static helpers that copy, resize, fill and stamp textures through CPU pixel reads and writes, so
 * source textures must be readable. GetFitScreenshotSize picks a target size from the screen, and
 * ScaleTexture resamples to a given size bilinearly. CombineTexture blends a logo into a corner,
 * an edge or the centre of an image, chosen by a TextAnchor, through GetIndex and
 * CaculateCombineColor. Every new texture comes from CreateTexture, which defaults to RGB24
 * without mipmaps.
 */
using UnityEngine;

public class TextureUtility : MonoBehaviour {

	/// <summary>
	/// 根據螢幕尺寸，計算目標截圖尺寸
	/// </summary>
	public static Vector2 GetFitScreenshotSize(Vector2 initSize){
		Vector2 screenSize = new Vector2(Screen.width, Screen.height);

		float max1 = Mathf.Max(initSize.x, initSize.y);
		float max2 = Mathf.Max(screenSize.x, screenSize.y);

		if(max2 > max1){
			// The factor is the ratio of the longer sides, rounded down to a multiple of 0.05. For
			// example, initSize 1024x768 on a 1920x1080 screen gives 0.533, which becomes 0.5, so
			// the size is 960x540. When the screen is not larger, the screen size is kept.
			float t = (int)(max1 / max2 / 0.05f) * 0.05f;
			screenSize *= t;	
		}

		// Each side is rounded down to a multiple of 8, so 960x540 becomes 960x536.
		screenSize.x = (int)(screenSize.x / 8) * 8;
		screenSize.y = (int)(screenSize.y / 8) * 8;
		Debug.Log(string.Format("Screen Size ({0}, {1}), Target Size ({2}, {3})", Screen.width, Screen.height, (int)screenSize.x, (int)screenSize.y));
		return screenSize;
	}

	public static Texture2D InstanceTexture(Texture2D source){
		// Copies size, format and pixels into a new texture; the copy has no mipmaps, whatever the
		// source had.
		Texture2D newTex = CreateTexture(source.width, source.height, source.format);
		
		newTex.SetPixels(source.GetPixels());
		newTex.Apply();
		return newTex;
	}

	public static Texture2D ScaleTexture(Texture2D source, Vector2 targetSize){
		int width = (int)targetSize.x;
		int height = (int)targetSize.y;
		return ScaleTexture(source, width, height);
	}
	
	public static Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight) {
		Texture2D result = CreateTexture(targetWidth, targetHeight, source.format);
		for (int i = 0; i < result.height; ++i) {
			for (int j = 0; j < result.width; ++j) {
				// Samples with coordinates j/width and i/height, so the last column reads just
				// short of the right edge.
				Color newColor = source.GetPixelBilinear((float)j / (float)result.width, (float)i / (float)result.height);
				result.SetPixel(j, i, newColor);
			}
		}
		result.Apply();
		return result;
	}

	public static Texture2D CombineTexture(Texture2D source, Texture2D logoTexture, TextAnchor logoAnchor, float logoAlpha = 1f){
		// A null logo returns the source object itself, not a copy.
		if(logoTexture == null)
			return source;

		Texture2D result = CreateTexture(source.width, source.height, source.format);
		// Logo pixels are blended into this copy of the source array, and only the logo's
		// footprint changes.
		Color[] sourcePixels = source.GetPixels();
		Color[] additionPixels = logoTexture.GetPixels();
		
		int bigIndex_X = 0;
		int bigIndex_Y = 0;
		for (int small_X = 0; small_X < logoTexture.width; small_X++){
			for (int small_Y = 0; small_Y < logoTexture.height; small_Y++){
				// The mapped position must fall inside the source, so the logo may not be larger
				// than the image.
				GetIndex(ref logoAnchor, ref logoTexture, ref source, ref small_X, ref small_Y, out bigIndex_X, out bigIndex_Y);			
				//bigImg的像素顏色;
				Color bigColor = source.GetPixel(bigIndex_X, bigIndex_Y);
				//smallImg的像素顏色
				Color smallColor = additionPixels[LengthIndex(logoTexture.width,  logoTexture.height,small_X, small_Y)];
					//把smallColor的颜色值叠加到源上;
					sourcePixels[LengthIndex(source.width, source.height, bigIndex_X, bigIndex_Y)] = CaculateCombineColor(bigColor, smallColor, logoAlpha);				
			}
		}

		result.SetPixels(sourcePixels);
		result.Apply();
		return result;
	}
	
	public static Texture2D CreateColorTexture(Color targetColor, Vector2 size){
		int width = (int)size.x;
		int height = (int)size.y;
		return CreateColorTexture(ref targetColor, width, height);
	}
	
	/// <summary>
	/// Fills width*height pixels with one colour; the default RGB24 format drops the colour's
	/// alpha.
	/// </summary>
	public static Texture2D CreateColorTexture(ref Color targetColor, int width, int height){			
		Texture2D tex = CreateTexture(width, height);
		Color[] colors = new Color[width * height];
		for(int i = 0; i < colors.Length; i++){
			colors[i] = targetColor;
		}
		tex.SetPixels(colors);
		tex.Apply();
		return tex;
	}

	public static Texture2D CreateTexture(int width, int height, TextureFormat format = TextureFormat.RGB24, bool mipmap = false){
		return new Texture2D(width, height, format, mipmap);
	}
	
	/// <summary>
	/// Row-major index with row 0 at the bottom, matching GetPixels; x 3, y 2 at width 10 gives 23.
	/// </summary>
	static int LengthIndex(int width, int height, int x, int y){
		return y * width + x;	
	}

	static void GetIndex(ref TextAnchor anchor, ref Texture2D small, ref Texture2D big,ref int smallX,ref int smallY, out int bigX, out int bigY){
		//计算大图x方向索引
		if (anchor == TextAnchor.UpperLeft || anchor == TextAnchor.MiddleLeft || anchor == TextAnchor.LowerLeft){
			bigX = smallX;
		}else if (anchor == TextAnchor.UpperCenter || anchor == TextAnchor.MiddleCenter || anchor == TextAnchor.LowerCenter){
			// Centred offset: a big width of 1000 and a small width of 200 place the logo from
			// column 400.
			bigX = (big.width - small.width) / 2 + smallX;
		}else{
			bigX = big.width - small.width + smallX;
		}

		if (anchor == TextAnchor.UpperLeft || anchor == TextAnchor.UpperCenter || anchor == TextAnchor.UpperRight){
			// Texture rows count from the bottom, so Upper anchors use the top rows and Lower
			// anchors start at row 0.
			bigY = big.height - small.height + smallY;
		}else if (anchor == TextAnchor.MiddleLeft || anchor == TextAnchor.MiddleCenter || anchor == TextAnchor.MiddleRight){
			bigY = (big.height - small.height) / 2 + smallY;
		}else{
			bigY = smallY;
		}
	}

	static float CaculateCombineAlpha(float alpha1, float alpha2){
		return alpha1 + alpha2 - (alpha1 * alpha2);
	}
	
	static float CaculateCombineRGB(float rgb1, float alpha1, float rgb2, float alpha2){
		// Blends with the logo's alpha only: rgb1 0.2, rgb2 1 and alpha2 0.5 give 0.6.
		return rgb1 * (1 - alpha2) + rgb2 * alpha2;
	}

	static Color CaculateCombineColor(Color sourceColor, Color additionColor, float additionStrength){
		// logoAlpha scales the logo alpha first, so 0.5 halves each logo pixel's weight; the
		// source alpha is kept.
		additionColor.a *= additionStrength;
		sourceColor.r = CaculateCombineRGB(sourceColor.r, sourceColor.a, additionColor.r, additionColor.a);
		sourceColor.g = CaculateCombineRGB(sourceColor.g, sourceColor.a, additionColor.g, additionColor.a);
		sourceColor.b = CaculateCombineRGB(sourceColor.b, sourceColor.a, additionColor.b, additionColor.a);
		return sourceColor;
	}
}
