namespace BRADAROForschungsInstrumente.forschung.LS
{
	/// <summary>
	/// Row order of the subtests in the percentile tables and in the raw score list: index 0 is
	/// subtest 1, index 15 is subtest 12.
	/// </summary>
	public enum eSubTestName
	{
		SubKardinalzahlen = 0,
		SubVerfangsfragen,
		SubNiveauEbene,
		SubNumerischeDistanzen,
		SubZahlenvergleichKleinere,
		SubZahlenvergleichGroessere,
		SubPlusAufgaben1,
		SubMinusAufgaben1,
		SubPlusAufgaben2,
		SubMinusAufgaben2,
		SubMalAufgaben,
		SubDurchAufgaben,
		SubZahlenauswahl,
		SubZahlenVergleich2Stellig,
		SubZahlenVergleich3Stellig,
		SubMalnehmen
	}
}
