/*
 * Checks the small scene scripts: BladeDesc's defaults and copy, GlassUV's mapping of its panel
 * onto the background with the game texture, LinkedGameObject following its object, and the main
 * menu's music and daily challenge.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneObjectsTests : SceneTest
{
	[Fact]
	public void BladeDescHoldsItsDefaultsAndCopiesEveryField()
	{
		BladeDesc aDefault = new BladeDesc();
		Assert.Equal((1f, 0f, 1f, 1f, 1f, new VectF(0, 0)), (aDefault.mScale, aDefault.mRot0, aDefault.mRot1, aDefault.mLockTime, aDefault.mMoveBackTime, aDefault.mPos1));
		BladeDesc aBlade = new BladeDesc { mScale = 2, mPos0 = new VectF(1, 2), mPos1 = new VectF(3, 4), mRot0 = 5, mRot1 = 6, mLayer = new RenderLayer(), mLockTime = 7, mMoveBackTime = 8, mFlip = true, mSilent = true, mAuto = true, mJustRot = 9, mUntouchable = true, mLocked = 10 };
		BladeDesc aCopy = new BladeDesc(aBlade);
		// GetFields takes every public field, so a field the copy constructor leaves out fails
		// here; mLayer compares by reference, so the copy must share the same RenderLayer.
		foreach (FieldInfo aField in typeof(BladeDesc).GetFields())
		{
			Assert.Equal(aField.GetValue(aBlade), aField.GetValue(aCopy));
		}
	}

	[Fact]
	public void GlassMapsItsCornersOnTheBackgroundAndShowsTheGameTexture()
	{
		// Set before the scene, so the texture made when the game camera wakes is 1000 by 500.
		Screen.width = 1000;
		Screen.height = 500;
		ExampleScene aScene = new ExampleScene();
		RectTransform aTransform = aScene.mGlassPanel.GetComponent<RectTransform>();
		aTransform.position = new Vector3(200, 150, 0);
		aTransform.sizeDelta = new Vector2(200, 100);
		GlassUV aGlass = aScene.mGlassPanel.GetComponent<GlassUV>();
		aGlass.bgWidth = 1000;
		aGlass.bgHeight = 1000;
		aGlass.offsetX = 0.25f;
		aGlass.offsetY = 0.25f;
		aGlass.zoom = 0.5f;
		// The panel's corners on screen are (100, 100) and (300, 200), as WorldToScreenPoint here
		// returns the world point's x and y.
		Run(0);
		RawImage aImage = aScene.mGlassPanel.GetComponent<RawImage>();
		Rect aUV = aImage.uvRect;
		Assert.Equal((0.2, 0.3, 0.15, 0.025), (Math.Round(aUV.x, 5), Math.Round(aUV.y, 5), Math.Round(aUV.width, 5), Math.Round(aUV.height, 5)));
		Assert.Same(RenderTextureReSize.gameTexture, aImage.texture);
		Assert.Equal((1000, 500), (RenderTextureReSize.gameTexture.width, RenderTextureReSize.gameTexture.height));

		Screen.width = 800;
		// One frame's Update sees the new width and makes a new texture.
		Run(0);
		Assert.Equal(800, RenderTextureReSize.gameTexture.width);
	}

	[Fact]
	public void LinkedObjectsFollowTheirObjectAndSkipEmptySlots()
	{
		ExampleScene aScene = new ExampleScene();
		// A null slot comes first: turning the menu off and on must pass over it and still reach
		// the background.
		aScene.mMainMenu.GetComponent<LinkedGameObject>().linked = new GameObject[] { null, aScene.mLinked };
		aScene.mMainMenu.SetActive(false);
		Assert.False(aScene.mLinked.activeSelf);
		aScene.mMainMenu.SetActive(true);
		Assert.True(aScene.mLinked.activeSelf);
	}

	[Fact]
	public void MainMenuSwitchesToItsMusicAndRemovesTheDailyChallenge()
	{
		ExampleScene aScene = new ExampleScene();
		AudioSource aMusic = MainUI.SP.gameObject.GetComponent<AudioSource>();
		Assert.Equal(("MainScreenMusic", true, true), (aMusic.clip.name, aMusic.loop, aMusic.isPlaying));
		Game.mGame.mWWWConnection.mDailyChallenge = "Stage2";
		aScene.mMainMenu.SetActive(false);
		aScene.mMainMenu.SetActive(true);
		Assert.Null(Game.mGame.mWWWConnection.mDailyChallenge);
	}
}
