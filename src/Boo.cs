/// <summary>
/// Two enums with explicit integer values, so reordering members keeps each number: a
/// sound-or-music audio choice and blend modes numbered 0 through 27.
/// </summary>
public enum AudioSelectionTypes
{
	Sound = 0,
	Music = 1,
}

public enum BlendModes
{
	Normal = 0,
	Lighten = 1,
	Darken = 2,
	Multiply = 3,
	MultiplyDouble = 4,
	Average = 5,
	Add = 6,
	AddSmooth = 7,
	Subtract = 8,
	Difference = 9,
	Negation = 10,
	Screen = 11,
	Exclusion = 12,
	Overlay = 13,
	SoftLight = 14,
	HardLight = 15,
	ColorDodge = 16,
	ColorBurn = 17,
	LinearDodge = 18,
	LinearBurn = 19,
	LinearLight = 20,
	VividLight = 21,
	PinLight = 22,
	HardMix = 23,
	Reflect = 24,
	Glow = 25,
	Phoenix = 26,
	AlphaBlend = 27,
}
