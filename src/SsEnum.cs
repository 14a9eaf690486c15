/*
 * Enumerations and interfaces for sprite animation data: blend operations, shader bit fields,
 * interpolation, key frame value types and attributes, part and source object kinds, play
 * direction, and format version numbers.
 */
using UnityEngine;


public enum SsColorBlendTarget
{
	None = 0,
	Overall = 1,
	Vertex = 2,
	/// <summary>
	/// In every enum here except SsShaderType, Num equals the number of members before it, so it
	/// serves as a count rather than a usable value.
	/// </summary>
	Num = 3
}



public enum SsColorBlendOperation
{
	Non = 0,
	Mix = 1,
	Mul = 2,
	Add = 3,
	Sub = 4,
	Num = 5
}



public enum SsMaterialColorBlendOperation
{
	Non = 0,
	Mul = 1,
	Num = 2
}



public enum SsAlphaBlendOperation
{
	Non = 0,
	Mix = 1,
	Mul = 2,
	Add = 3,
	Sub = 4,
	Num = 5
}



/// <summary>
/// Packs three fields into one value: the colour blend in the low four bits (ColorMask), the alpha
/// blend in bits 4 to 7 (AlphaMask, shifted by AlphaShift), and the material colour at bit 8
/// (MatColShift); Mask covers all nine bits, so MixColor | AddAlpha | MulMatColor gives 0x1 | 0x30
/// | 0x100 = 0x131.
/// </summary>
[System.FlagsAttribute]
public enum SsShaderType
{
	NonColor = 0,
	MixColor = 1,
	MulColor = 2,
	AddColor = 3,
	SubColor = 4,
	ColorMask = 0xF,
	AlphaShift = 4,
	NonAlpha = 0x00,
	/// <summary>
	/// The colour and alpha values match SsColorBlendOperation and SsAlphaBlendOperation, the alpha
	/// ones shifted left by 4, so Sub 4 &lt;&lt; 4 gives 0x40.
	/// </summary>
	MixAlpha = 0x10,
	MulAlpha = 0x20,
	AddAlpha = 0x30,
	SubAlpha = 0x40,
	AlphaMask = 0xF0,
	MatColShift = 8,
	NonMatColor = 0x000,
	MulMatColor = 0x100,
	Mask = 0x1FF,
	Num = 50
}



public enum UseUnifiedShaderEnum
{
	Default,
	Yes,
	No
}



public enum SsInterpolationType
{
	None = 0,
	Linear = 1,
	Hermite = 2,
	Bezier = 3,
	Num = 4
}



public enum SsKeyValueType
{
	Data = 0,
	Param = 1,
	Point = 2,
	Palette = 3,
	Color = 4,
	Vertex = 5,
	User = 6,
	Sound = 7,
	Num = 8
}



public enum SsKeyAttr
{
	PosX = 0,
	PosY = 1,
	Angle = 2,
	ScaleX = 3,
	ScaleY = 4,
	Trans = 5,
	Prio = 6,
	FlipH = 7,
	FlipV = 8,
	Hide = 9,
	PartsCol = 10,
	PartsPal = 11,
	Vertex = 12,
	User = 13,
	Sound = 14,
	ImageOffsetX = 15,
	ImageOffsetY = 16,
	ImageOffsetW = 17,
	ImageOffsetH = 18,
	OriginOffsetX = 19,
	OriginOffsetY = 20,
	Num = 21
}



public enum SsKeyCastType
{
	Int = 0,
	Float = 1,
	Bool = 2,
	Hex = 3,
	Degree = 4,
	Other = 5,
	Num = 6
}



/// <summary>
/// The members are separate bits that can be combined, so Note | UserData is 1 | 4 = 5.
/// </summary>
[System.FlagsAttribute]
public enum SsSoundKeyFlags
{
	Note = 1 << 0,
	Volume = 1 << 1,
	UserData = 1 << 2
}



public enum SsSourceObjectType
{
	Anim = 0,
	Root = 1,
	Null = 2,
	Num = 3
}



public enum SsPartType
{
	Normal = 0,
	Root = 1,
	Null = 2,
	Bound = 3,
	Sound = 4,
	Num = 5
}



public enum SsInheritanceType
{
	Parent = 0,
	Self = 1,
	Num = 2
}



public interface SsInterpolatable
{
	SsInterpolatable GetInterpolated(SsCurveParams curve, float time, SsInterpolatable startValue, SsInterpolatable endValue, int startTime, int endTime);
	SsInterpolatable Interpolate(SsCurveParams curve, float time, SsInterpolatable startValue, SsInterpolatable endValue, int startTime, int endTime);
}



public interface SsAttrValue
{
	bool HasValue { get; }
	int RefKeyIndex { get; set; }
	void SetValue(object v);
}



public interface SsAttrValueInterface
{
	SsAttrValueInterface Clone();
}



public interface SsKeyFrameInterface
{
	SsKeyValueType ValueType { get; set; }
	int Time { get; set; }
	object ObjectValue { get; set; }
	bool EqualsValue(SsKeyFrameInterface rhs);
	SsCurveParams Curve { get; set; }
}



public enum SsAnimePlayDirection
{
	Forward = 0,
	Reverse = 1,
	RoundTrip = 2,
	ReverseRoundTrip = 3
}



public enum SsAnimeFormatVersion
{
	V100 = 65648, 
	V199 = 104704, 
	V200 = 131072, 
	V300 = 196608, 
	V315 = 201984,
	V320 = 204800,
	V332 = 209408,
	V400 = 262144,
}



public enum SsSceneFormatVersion
{
	V300 = 196608,
	V315 = 201984,
	V320 = 204800,
	V332 = 209408
}
