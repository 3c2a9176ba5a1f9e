// Stand-in for the Unity engine's cameras, rect transforms and textures. The renderer is not rebuilt: a camera maps
// world units to screen pixels one to one, and a texture holds its size alone.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float aX, float aY)
		{
			x = aX;
			y = aY;
		}

		public static Vector2 operator *(Vector2 aVector, float aScale)
		{
			return new Vector2(aVector.x * aScale, aVector.y * aScale);
		}

		public static implicit operator Vector3(Vector2 aVector)
		{
			return new Vector3(aVector.x, aVector.y, 0);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float aX, float aY, float aZ)
		{
			x = aX;
			y = aY;
			z = aZ;
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(Vector2 aPosition, Vector2 aSize)
		{
			x = aPosition.x;
			y = aPosition.y;
			width = aSize.x;
			height = aSize.y;
		}
	}

	public class Texture
	{
	}

	public class RenderTexture : Texture
	{
		public int width;
		public int height;

		public RenderTexture(int aWidth, int aHeight, int aDepth)
		{
			width = aWidth;
			height = aHeight;
		}
	}

	public class Camera : Component
	{
		public RenderTexture targetTexture;
	}

	// Its pivot in the middle, no rotation or scale.
	public class RectTransform : Component
	{
		public Vector3 position;
		public Vector2 sizeDelta;

		// Bottom left, top left, top right, bottom right.
		public void GetWorldCorners(Vector3[] aCorners)
		{
			float aHalfWidth = sizeDelta.x / 2;
			float aHalfHeight = sizeDelta.y / 2;
			aCorners[0] = new Vector3(position.x - aHalfWidth, position.y - aHalfHeight, position.z);
			aCorners[1] = new Vector3(position.x - aHalfWidth, position.y + aHalfHeight, position.z);
			aCorners[2] = new Vector3(position.x + aHalfWidth, position.y + aHalfHeight, position.z);
			aCorners[3] = new Vector3(position.x + aHalfWidth, position.y - aHalfHeight, position.z);
		}
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera aCamera, Vector3 aWorldPoint)
		{
			return new Vector2(aWorldPoint.x, aWorldPoint.y);
		}
	}
}
