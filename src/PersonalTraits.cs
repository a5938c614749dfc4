/// <summary>
/// Character trait values; an unset field defaults to Sociopath, the zero-valued first member.
/// </summary>
public enum PersonalTraits
{
	Sociopath,
	Autistic,
	Scizophrenic,
	Sociophob,
	AbsentMinded,
	Bipolar,
	PostTraumaticDisorder,
	Anxious
}
