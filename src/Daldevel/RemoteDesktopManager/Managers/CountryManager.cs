/*
 * Holds one fixed, process-wide table of country entries and translates between a country's code
 * and its display name in either direction. A static constructor fills the table once, before the
 * class is first used. Both lookups walk that same table through the Countries property, so they
 * see whatever the list holds at call time. The table's order decides which entry wins when
 * several match. The same instance is also exposed for binding, with a blank-coded placeholder
 * entry at its head.
 */
namespace Daldevel.RemoteDesktopManager.Managers
{
    using Daldevel.RemoteDesktopManager.Business;
    using Daldevel.RemoteDesktopManager.Properties;

    /// <summary>
    /// Static holder for the country table and the two lookups over it; no instance state exists,
    /// and every caller shares the one list built below.
    /// </summary>
    public static class CountryManager
    {
        /// <summary>
        /// The single backing list of country entries, assigned once in the static constructor.
        /// Being readonly, it can never be replaced by another list, but its contents are not
        /// frozen by that keyword. The lookups below read it through the Countries property rather
        /// than directly.
        /// </summary>
        private static readonly SortableBindingList<CountryInfo> countries;

        /// <summary>
        /// Runs once, before the first access to any member of this class, so Countries,
        /// GetCountryCode and GetCountryName all start from a fully populated list. Each name
        /// argument is the string the matching BusinessResources property returned at that moment.
        /// The entries therefore carry the resource text current when the constructor ran. Reading
        /// the resources later does not change what is already stored here.
        /// </summary>
        static CountryManager()
        {
            // Entries are added in the order written, and that order is what a bound list shows
            // and what the lookups scan. The first entry pairs an empty code with the
            // CountrySelect text, so it works as a "nothing chosen" row at the head of the list. A
            // handful of countries follow it ahead of the long run that makes up the rest. Two of
            // those early entries take their code from LocalizedStrings.StringResolver.GetString
            // at construction time instead of from a literal, so their codes are whatever the
            // resolver returns then. If a code or a name appeared twice, GetCountryName or
            // GetCountryCode would always return the one written earlier, because both stop at the
            // first match.
            countries = new SortableBindingList<CountryInfo>
            {
                new CountryInfo(string.Empty, BusinessResources.CountrySelect),
                new CountryInfo("US", BusinessResources.CountryUnitedStates),
                new CountryInfo("DE", BusinessResources.CountryGermany),
                new CountryInfo(LocalizedStrings.StringResolver.GetString(149346), BusinessResources.CountryNetherlands),
                new CountryInfo(LocalizedStrings.StringResolver.GetString(160860), BusinessResources.CountryCanada),
                new CountryInfo("GB", BusinessResources.CountryUnitedKingdom),
                new CountryInfo("AF", BusinessResources.CountryAfghanistan),
                new CountryInfo("AX", BusinessResources.CountryAlandIslands),
                new CountryInfo("AL", BusinessResources.CountryAlbania),
                new CountryInfo("DZ", BusinessResources.CountryAlgeria),
                new CountryInfo("AS", BusinessResources.CountryAmericanSamoa),
                new CountryInfo("AD", BusinessResources.CountryAndorra),
                new CountryInfo("AO", BusinessResources.CountryAngola),
                new CountryInfo("AI", BusinessResources.CountryAnguilla),
                new CountryInfo("AQ", BusinessResources.CountryAntarctica),
                new CountryInfo("AG", BusinessResources.CountryAntiguaAndBarbuda),
                new CountryInfo("AR", BusinessResources.CountryArgentina),
                new CountryInfo("AM", BusinessResources.CountryArmenia),
                new CountryInfo("AW", BusinessResources.CountryAruba),
                new CountryInfo("AU", BusinessResources.CountryAustralia),
                new CountryInfo("AT", BusinessResources.CountryAustria),
                new CountryInfo("AZ", BusinessResources.CountryAzerbaijan),
                new CountryInfo("BS", BusinessResources.CountryBahamas),
                new CountryInfo("BH", BusinessResources.CountryBahrain),
                new CountryInfo("BD", BusinessResources.CountryBangladesh),
                new CountryInfo("BB", BusinessResources.CountryBarbados),
                new CountryInfo("BY", BusinessResources.CountryBelarus),
                new CountryInfo("BE", BusinessResources.CountryBelgium),
                new CountryInfo("BZ", BusinessResources.CountryBelize),
                new CountryInfo("BJ", BusinessResources.CountryBenin),
                new CountryInfo("BM", BusinessResources.CountryBermuda),
                new CountryInfo("BT", BusinessResources.CountryBhutan),
                new CountryInfo("BO", BusinessResources.CountryBolivia),
                new CountryInfo("BA", BusinessResources.CountryBosniaAndHerzegovina),
                new CountryInfo("BW", BusinessResources.CountryBotswana),
                new CountryInfo("BV", BusinessResources.CountryBouvetIsland),
                new CountryInfo("BR", BusinessResources.CountryBrazil),
                new CountryInfo("IO", BusinessResources.CountryBritishIndianOceanTerritory),
                new CountryInfo("BN", BusinessResources.CountryBruneiDarussalam),
                new CountryInfo("BG", BusinessResources.CountryBulgaria),
                new CountryInfo("BF", BusinessResources.CountryBurkinaFaso),
                new CountryInfo("BI", BusinessResources.CountryBurundi),
                new CountryInfo("KH", BusinessResources.CountryCambodia),
                new CountryInfo("CM", BusinessResources.CountryCameroon),
                new CountryInfo("CV", BusinessResources.CountryCapeVerde),
                new CountryInfo("KY", BusinessResources.CountryCaymanIslands),
                new CountryInfo("CF", BusinessResources.CountryCentralAfricanRepublic),
                new CountryInfo("TD", BusinessResources.CountryChad),
                new CountryInfo("CL", BusinessResources.CountryChile),
                new CountryInfo("CN", BusinessResources.CountryChina),
                new CountryInfo("CX", BusinessResources.CountryChristmasIsland),
                new CountryInfo("CC", BusinessResources.CountryCocoskeelingIslands),
                new CountryInfo("CO", BusinessResources.CountryColombia),
                new CountryInfo("KM", BusinessResources.CountryComoros),
                new CountryInfo("CG", BusinessResources.CountryCongo),
                new CountryInfo("CD", BusinessResources.CountryCongoRepublic),
                new CountryInfo("CK", BusinessResources.CountryCookIslands),
                new CountryInfo("CR", BusinessResources.CountryCosta_Rica),
                new CountryInfo("CI", BusinessResources.CountryCoteIvoire),
                new CountryInfo("HR", BusinessResources.CountryCroatia),
                new CountryInfo("CU", BusinessResources.CountryCuba),
                new CountryInfo("CY", BusinessResources.CountryCyprus),
                new CountryInfo("CZ", BusinessResources.CountryCzechRepublic),
                new CountryInfo("DK", BusinessResources.CountryDenmark),
                new CountryInfo("DJ", BusinessResources.CountryDjibouti),
                new CountryInfo("DM", BusinessResources.CountryDominica),
                new CountryInfo("DO", BusinessResources.CountryDominicanRepublic),
                new CountryInfo("EC", BusinessResources.CountryEcuador),
                new CountryInfo("EG", BusinessResources.CountryEgypt),
                new CountryInfo("SV", BusinessResources.CountryElSalvador),
                new CountryInfo("GQ", BusinessResources.CountryEquatorialGuinea),
                new CountryInfo("ER", BusinessResources.CountryEritrea),
                new CountryInfo("EE", BusinessResources.CountryEstonia),
                new CountryInfo("ET", BusinessResources.CountryEthiopia),
                new CountryInfo("FK", BusinessResources.CountryFalklandIslandsMalvinas),
                new CountryInfo("FO", BusinessResources.CountryFaroeIslands),
                new CountryInfo("FJ", BusinessResources.CountryFiji),
                new CountryInfo("FI", BusinessResources.CountryFinland),
                new CountryInfo("FR", BusinessResources.CountryFrance),
                new CountryInfo("GF", BusinessResources.CountryFrenchGuiana),
                new CountryInfo("PF", BusinessResources.CountryFrenchPolynesia),
                new CountryInfo("TF", BusinessResources.CountryFrenchSouthernTerritories),
                new CountryInfo("GA", BusinessResources.CountryGabon),
                new CountryInfo("GM", BusinessResources.CountryGambia),
                new CountryInfo("GE", BusinessResources.CountryGeorgia),
                new CountryInfo("GH", BusinessResources.CountryGhana),
                new CountryInfo("GI", BusinessResources.CountryGibraltar),
                new CountryInfo("GR", BusinessResources.CountryGreece),
                new CountryInfo("GL", BusinessResources.CountryGreenland),
                new CountryInfo("GD", BusinessResources.CountryGrenada),
                new CountryInfo("GP", BusinessResources.CountryGuadeloupe),
                new CountryInfo("GU", BusinessResources.CountryGuam),
                new CountryInfo("GT", BusinessResources.CountryGuatemala),
                new CountryInfo("GG", BusinessResources.CountryGuernsey),
                new CountryInfo("GN", BusinessResources.CountryGuinea),
                new CountryInfo("GW", BusinessResources.CountryGuineaBissau),
                new CountryInfo("GY", BusinessResources.CountryGuyana),
                new CountryInfo("HT", BusinessResources.CountryHaiti),
                new CountryInfo("HM", BusinessResources.CountryHeardIslandAndMcdonaldIslands),
                new CountryInfo("HN", BusinessResources.CountryHonduras),
                new CountryInfo("HK", BusinessResources.CountryHongKong),
                new CountryInfo("HU", BusinessResources.CountryHungary),
                new CountryInfo("IS", BusinessResources.CountryIceland),
                new CountryInfo("IN", BusinessResources.CountryIndia),
                new CountryInfo("ID", BusinessResources.CountryIndonesia),
                new CountryInfo("IR", BusinessResources.CountryIranIslamicRepublicOf),
                new CountryInfo("IQ", BusinessResources.CountryIraq),
                new CountryInfo("IE", BusinessResources.CountryIreland),
                new CountryInfo("IM", BusinessResources.CountryIsleOfMan),
                new CountryInfo("IL", BusinessResources.CountryIsrael),
                new CountryInfo("IT", BusinessResources.CountryItaly),
                new CountryInfo("JM", BusinessResources.CountryJamaica),
                new CountryInfo("JP", BusinessResources.CountryJapan),
                new CountryInfo("JE", BusinessResources.CountryJersey),
                new CountryInfo("JO", BusinessResources.CountryJordan),
                new CountryInfo("KZ", BusinessResources.CountryKazakhstan),
                new CountryInfo("KE", BusinessResources.CountryKenya),
                new CountryInfo("KI", BusinessResources.CountryKiribati),
                new CountryInfo("KP", BusinessResources.CountryKoreaDemocraticPeopleRepublicOf),
                new CountryInfo("KR", BusinessResources.CountryKoreaRepublicOf),
                new CountryInfo("KW", BusinessResources.CountryKuwait),
                new CountryInfo("KG", BusinessResources.CountryKyrgyzstan),
                new CountryInfo("LA", BusinessResources.CountryLaoPeopleDemocraticRepublic),
                new CountryInfo("LV", BusinessResources.CountryLatvia),
                new CountryInfo("LB", BusinessResources.CountryLebanon),
                new CountryInfo("LS", BusinessResources.CountryLesotho),
                new CountryInfo("LR", BusinessResources.CountryLiberia),
                new CountryInfo("LY", BusinessResources.CountryLibyanArabJamahiriya),
                new CountryInfo("LI", BusinessResources.CountryLiechtenstein),
                new CountryInfo("LT", BusinessResources.CountryLithuania),
                new CountryInfo("LU", BusinessResources.CountryLuxembourg),
                new CountryInfo("MO", BusinessResources.CountryMacao),
                new CountryInfo("MK", BusinessResources.CountryMacedoniaTheFormerYugoslavRepublicOf),
                new CountryInfo("MG", BusinessResources.CountryMadagascar),
                new CountryInfo("MW", BusinessResources.CountryMalawi),
                new CountryInfo("MY", BusinessResources.CountryMalaysia),
                new CountryInfo("MV", BusinessResources.CountryMaldives),
                new CountryInfo("ML", BusinessResources.CountryMali),
                new CountryInfo("MT", BusinessResources.CountryMalta),
                new CountryInfo("MH", BusinessResources.CountryMarshallIslands),
                new CountryInfo("MQ", BusinessResources.CountryMartinique),
                new CountryInfo("MR", BusinessResources.CountryMauritania),
                new CountryInfo("MU", BusinessResources.CountryMauritius),
                new CountryInfo("YT", BusinessResources.CountryMayotte),
                new CountryInfo("MX", BusinessResources.CountryMexico),
                new CountryInfo("FM", BusinessResources.CountryMicronesiaFederatedStatesOf),
                new CountryInfo("MD", BusinessResources.CountryMoldova),
                new CountryInfo("MC", BusinessResources.CountryMonaco),
                new CountryInfo("MN", BusinessResources.CountryMongolia),
                new CountryInfo("ME", BusinessResources.CountryMontenegro),
                new CountryInfo("MS", BusinessResources.CountryMontserrat),
                new CountryInfo("MA", BusinessResources.CountryMorocco),
                new CountryInfo("MZ", BusinessResources.CountryMozambique),
                new CountryInfo("MM", BusinessResources.CountryMyanmar),
                new CountryInfo("NA", BusinessResources.CountryNamibia),
                new CountryInfo("NR", BusinessResources.CountryNauru),
                new CountryInfo("NP", BusinessResources.CountryNepal),
                new CountryInfo("AN", BusinessResources.CountryNetherlandsAntilles),
                new CountryInfo("NC", BusinessResources.CountryNewCaledonia),
                new CountryInfo("NZ", BusinessResources.CountryNewZealand),
                new CountryInfo("NI", BusinessResources.CountryNicaragua),
                new CountryInfo("NE", BusinessResources.CountryNiger),
                new CountryInfo("NG", BusinessResources.CountryNigeria),
                new CountryInfo("NU", BusinessResources.CountryNiue),
                new CountryInfo("NF", BusinessResources.CountryNorfolkIsland),
                new CountryInfo("MP", BusinessResources.CountryNorthernMarianaIslands),
                new CountryInfo("NO", BusinessResources.CountryNorway),
                new CountryInfo("OM", BusinessResources.CountryOman),
                new CountryInfo("PK", BusinessResources.CountryPakistan),
                new CountryInfo("PW", BusinessResources.CountryPalau),
                new CountryInfo("PS", BusinessResources.CountryPalestinianTerritoryOccupied),
                new CountryInfo("PA", BusinessResources.CountryPanama),
                new CountryInfo("PG", BusinessResources.CountryPapuaNewGuinea),
                new CountryInfo("PY", BusinessResources.CountryParaguay),
                new CountryInfo("PE", BusinessResources.CountryPeru),
                new CountryInfo("PH", BusinessResources.CountryPhilippines),
                new CountryInfo("PN", BusinessResources.CountryPitcairn),
                new CountryInfo("PL", BusinessResources.CountryPoland),
                new CountryInfo("PT", BusinessResources.CountryPortugal),
                new CountryInfo("PR", BusinessResources.CountryPuertoRico),
                new CountryInfo("QA", BusinessResources.CountryQatar),
                new CountryInfo("RE", BusinessResources.CountryReunion),
                new CountryInfo("RO", BusinessResources.CountryRomania),
                new CountryInfo("RU", BusinessResources.CountryRussia),
                new CountryInfo("RW", BusinessResources.CountryRwanda),
                new CountryInfo("BL", BusinessResources.CountrySaintBarthelemy),
                new CountryInfo("SH", BusinessResources.CountrySaintHelena),
                new CountryInfo("KN", BusinessResources.CountrySaintKittsAndNevis),
                new CountryInfo("LC", BusinessResources.CountrySaintLucia),
                new CountryInfo("MF", BusinessResources.CountrySaintMartin),
                new CountryInfo("PM", BusinessResources.CountrySaintPierreAndMiquelon),
                new CountryInfo("VC", BusinessResources.CountrySaintVincentAndTheGrenadines),
                new CountryInfo("WS", BusinessResources.CountrySamoa),
                new CountryInfo("SM", BusinessResources.CountrySanMarino),
                new CountryInfo("ST", BusinessResources.CountrySaoTomeAndPrincipe),
                new CountryInfo("SA", BusinessResources.CountrySaudiArabia),
                new CountryInfo("SN", BusinessResources.CountrySenegal),
                new CountryInfo("RS", BusinessResources.CountrySerbia),
                new CountryInfo("SC", BusinessResources.CountrySeychelles),
                new CountryInfo("SL", BusinessResources.CountrySierraLeone),
                new CountryInfo("SG", BusinessResources.CountrySingapore),
                new CountryInfo("SK", BusinessResources.CountrySlovakia),
                new CountryInfo("SI", BusinessResources.CountrySlovenia),
                new CountryInfo("SB", BusinessResources.CountrySolomonIslands),
                new CountryInfo("SO", BusinessResources.CountrySomalia),
                new CountryInfo("ZA", BusinessResources.CountrySouthAfrica),
                new CountryInfo("GS", BusinessResources.CountrySouthGeorgiaAndTheSouthSandwichIslands),
                new CountryInfo("ES", BusinessResources.CountrySpain),
                new CountryInfo("LK", BusinessResources.CountrySriLanka),
                new CountryInfo("SD", BusinessResources.CountrySudan),
                new CountryInfo("SR", BusinessResources.CountrySuriname),
                new CountryInfo("SJ", BusinessResources.CountrySvalbardAndJanMayen),
                new CountryInfo("SZ", BusinessResources.CountrySwaziland),
                new CountryInfo("SE", BusinessResources.CountrySweden),
                new CountryInfo("CH", BusinessResources.CountrySwitzerland),
                new CountryInfo("SY", BusinessResources.CountrySyrianArabRepublic),
                new CountryInfo("TW", BusinessResources.CountryTaiwan),
                new CountryInfo("TJ", BusinessResources.CountryTajikistan),
                new CountryInfo("TZ", BusinessResources.CountryTanzaniaUnitedRepublicOf),
                new CountryInfo("TH", BusinessResources.CountryThailand),
                new CountryInfo("TL", BusinessResources.CountryTimorLeste),
                new CountryInfo("TG", BusinessResources.CountryTogo),
                new CountryInfo("TK", BusinessResources.CountryTokelau),
                new CountryInfo("TO", BusinessResources.CountryTonga),
                new CountryInfo("TT", BusinessResources.CountryTrinidadAndTobago),
                new CountryInfo("TN", BusinessResources.CountryTunisia),
                new CountryInfo("TR", BusinessResources.CountryTurkey),
                new CountryInfo("TM", BusinessResources.CountryTurkmenistan),
                new CountryInfo("TC", BusinessResources.CountryTurksAndCaicosIslands),
                new CountryInfo("TV", BusinessResources.CountryTuvalu),
                new CountryInfo("UG", BusinessResources.CountryUganda),
                new CountryInfo("UA", BusinessResources.CountryUkraine),
                new CountryInfo("AE", BusinessResources.CountryUnitedArabEmirates),
                new CountryInfo("UM", BusinessResources.CountryUnitedStatesMinorOutlyingIslands),
                new CountryInfo("UY", BusinessResources.CountryUruguay),
                new CountryInfo("UZ", BusinessResources.CountryUzbekistan),
                new CountryInfo("VU", BusinessResources.CountryVanuatu),
                new CountryInfo("VA", BusinessResources.CountryVaticanCityState),
                new CountryInfo("VE", BusinessResources.CountryVenezuela),
                new CountryInfo("VN", BusinessResources.CountryVietNam),
                new CountryInfo("VG", BusinessResources.CountryVirginIslandsBritish),
                new CountryInfo("VI", BusinessResources.CountryVirginIslandsUs),
                new CountryInfo("WF", BusinessResources.CountryWallisAndFutuna),
                new CountryInfo("EH", BusinessResources.CountryWesternSahara),
                new CountryInfo("YE", BusinessResources.CountryYemen),
                new CountryInfo("ZM", BusinessResources.CountryZambia),
                new CountryInfo("ZW", BusinessResources.CountryZimbabwe)
            };
        }

        /// <summary>
        /// Exposes the table for data binding and is the path both lookups use to reach it. Changes
        /// made to the list through this property are seen by later calls to GetCountryCode and
        /// GetCountryName, since they iterate the same object.
        /// </summary>
        public static SortableBindingList<CountryInfo> Countries
        {
            // Hands back the field itself on every call rather than building a new list, so all
            // callers work with one shared list.
            get { return countries; }
        }

        /// <summary>
        /// Maps a display name back to its code by a linear scan of Countries, comparing names
        /// without regard to letter case. Returns string.Empty when the input is null or empty or
        /// when no entry matches. Because the placeholder row also has an empty code, passing the
        /// CountrySelect text returns string.Empty as well. That result cannot be told apart from
        /// "not found", so callers should treat an empty result as "no country".
        /// </summary>
        public static string GetCountryCode(string countryName)
        {
            // Guards against null before ToUpperInvariant is called on the argument inside the
            // loop; without it a null name would throw there. An empty name also returns here,
            // which skips the scan entirely.
            if (string.IsNullOrEmpty(countryName))
                return string.Empty;
            // Scans in list order, so the cost grows with the number of entries. The first
            // matching entry decides the result.
            foreach (CountryInfo country in Countries)
            {
                // Both sides are upper-cased with the invariant culture and then compared with ==,
                // which is an ordinal string comparison. For example, an input of "germany"
                // becomes "GERMANY"; it matches the Germany entry if that entry's stored name
                // upper-cases to the same text, and that entry's code is returned. A name stored
                // in another language only matches input written in that same language, because
                // the stored names are the resource strings captured at construction.
                if (country.CountryName.ToUpperInvariant() == countryName.ToUpperInvariant())
                    return country.CountryCode;
            }
            // Reached when no stored name equals the input after upper-casing. The empty string is
            // returned rather than null, so callers can use the result without a null check.
            return string.Empty;
        }

        /// <summary>
        /// Maps a code to its display name with the same linear, case-insensitive scan over
        /// Countries that GetCountryCode uses, in the opposite direction. Returns string.Empty for
        /// null or empty input and for codes that appear in no entry. The name returned is the
        /// resource text stored when the table was built, not a fresh read of the resources.
        /// </summary>
        public static string GetCountryName(string countryCode)
        {
            // Returning early on an empty code means the placeholder row, whose code is also
            // empty, is never matched by this method. So an empty code yields string.Empty rather
            // than the CountrySelect text. The check also keeps the ToUpperInvariant call in the
            // loop from being made on null.
            if (string.IsNullOrEmpty(countryCode))
                return string.Empty;
            // The scan goes front to back through the shared list and stops at the first hit. A
            // code present in two entries therefore always resolves to the earlier one.
            foreach (CountryInfo country in Countries)
            {
                // Invariant upper-casing makes the match insensitive to case. For example, "de"
                // and "De" both become "DE" and match the entry built with "DE", so the Germany
                // name is returned. For the two entries whose codes came from the resolver, the
                // match is made against whatever string the resolver produced when the constructor
                // ran.
                if (country.CountryCode.ToUpperInvariant() == countryCode.ToUpperInvariant())
                    return country.CountryName;
            }
            // No entry's code matched, so the empty string is returned. As with GetCountryCode,
            // the result is empty rather than null, and callers cannot tell an unknown code from
            // blank input by the return value alone.
            return string.Empty;
        }
    }
}
