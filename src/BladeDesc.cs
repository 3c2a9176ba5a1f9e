/// <summary>
/// Holds a blade's settings as plain public fields. The default constructor sets scale 1, both
/// positions to the origin, rotations 0 and 1, and lock and move-back times 1, with every flag off
/// and mLayer left unset. The copy constructor copies each field one by one.
/// </summary>
public class BladeDesc 
{
	public float mScale;
	public VectF mPos0;
	public VectF mPos1;
	public float mRot0;
	public float mRot1;
	public RenderLayer mLayer;
	public float mLockTime;
	public float mMoveBackTime;
	public bool mFlip;
	public bool mSilent;
	public bool mAuto;
	public float mJustRot;
	public bool mUntouchable;
	public float mLocked;

	public BladeDesc()
	{
		mScale = 1;
		mPos0 = new VectF(0, 0);
		mPos1 = new VectF(0, 0);
		mRot0 = 0;
		mRot1 = 1;
		mLockTime = 1;
		mMoveBackTime = 1;
		mFlip = false;
		mSilent = false;
		mAuto = false;
		mLocked = 0;
		mJustRot = 0;
		mUntouchable = false;
	}

	public BladeDesc(BladeDesc aBladeDesc)
	{
		mScale = aBladeDesc.mScale;
		mPos0 = aBladeDesc.mPos0;
		mPos1 = aBladeDesc.mPos1;
		mRot0 = aBladeDesc.mRot0;
		mRot1 = aBladeDesc.mRot1;
		mLayer = aBladeDesc.mLayer;
		mLockTime = aBladeDesc.mLockTime;
		mMoveBackTime = aBladeDesc.mMoveBackTime;
		mFlip = aBladeDesc.mFlip;
		mSilent = aBladeDesc.mSilent;
		mAuto = aBladeDesc.mAuto;
		mJustRot = aBladeDesc.mJustRot;
		mLocked = aBladeDesc.mLocked;
		mUntouchable = aBladeDesc.mUntouchable;
	}
}
