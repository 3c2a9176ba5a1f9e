/// <summary>
/// Two floats; as a struct it compares field by field in Assert.Equal.
/// </summary>
public struct VectF 
{
	public float mX;
	public float mY;

	public VectF(float aX, float aY)
	{
		mX = aX;
		mY = aY;
	}
}
