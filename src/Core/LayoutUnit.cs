public enum LayoutUnit
{
	Smallest,
	Smaller,
	Small,
	Medium,
	Large,
	Larger,
	Largest,
	Tiny,
	Big,
	SmallTime,
	TinyTime,
	BigTime,
	TextSpace,
	Default = Smallest,
}
