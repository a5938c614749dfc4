/*
 * Race values; an unset field defaults to Human, the zero-valued first member.
 */
using System;

public enum Race
{
	Human,
	Aleian,
	Yahrun,
	Torulian,
	Schintrinki,
	Seidian,
	Blit,
	Varutian,
	Uri,
	Sakha,
	Ahgalian,
	Interracial,
	Robot,
	Locust,
	Ancient,
	Unidentified
}
