/*
 * Declares the program's shared enumerations, grouped by area: graphics test outcomes as bit
 * flags, display and update options, build targets, challenge records, AI states, login screens
 * and shader model tiers.
 */
using UnityEngine;

#region General

/// <summary>
/// Graphics Test Results
/// </summary>
public enum GraphicsTestResults
{
	/// <summary>
	/// Each failure owns one bit, so results combine with bitwise OR and zero means nothing failed;
	/// FailedShaderModel | FailedShadows gives 1 + 16 = 17.
	/// </summary>
	PassedAll = 0,
	FailedShaderModel = 1 << 0,
	FailedVideoMemory = 1 << 1,
	FailedPostProcessing = 1 << 2,
	FailedDepthRenderTextures = 1 << 3,
	FailedShadows = 1 << 4
};

#endregion
	
#region Scripts

public enum ScoreDisplayFormat
{
	Default,
	Commas,
	Money,
	Time,
	Percent
};

public enum TextTickerAnchor
{
	/// <summary>
	/// Values 0–2 are the top row and 3–5 the bottom row, left to right.
	/// </summary>
	TopLeft = 0,
	TopCenter = 1,
	TopRight = 2,
	BottomLeft = 3,
	BottomCenter = 4,
	BottomRight = 5
};

public enum EnumOrbiterUpdate
{
	Update,
	LateUpdate,
	FixedUpdate
};

public enum EnumBuildTarget
{	
	EvvivanWeb,
	EvvivanStandalone,
	Shockwave
};

#endregion
	
#region Challenges

public enum EnumRecordType
{
	Int,
	Float,
	Time,
	Distance
};

public enum EnumRecordScope
{
	Level,
	Game,
	Global
};

#endregion

#region AI

public enum EnemyAIState
{
	Attack,
	Move,
	CollectOrb,
	Flee,
	Idle
};

#endregion

#region Login

public enum LoginStates
{
	Loading,
	Login,
	NewAccount,
	RecoverPassword,
	NagGuest,
	Nothing
};

#endregion


#region Shaders

/// <summary>
/// Values rise from 0 in declaration order, so Dinosaur (0) compares below ShaderModel3 (3).
/// </summary>
public enum ShaderModels
{
	Dinosaur,
	ShaderModel1,
	ShaderModel2,
	ShaderModel3,
};
#endregion
