namespace Camelot.Entities
{
    public enum HairStyles
    {
        BALD,
        BUN,
        STRAIGHT,
        SHORT,
        SHORT_BEARD,
        SHORT_FULL,
        LONG,
        SPIKY,
        PONYTAIL,
        MAGE,
        MAGE_BEARD,
        MAGE_FULL,
        MUSKETEER,
        MUSKETEER_BEARD,
        MUSKETEER_FULL,
        SHAVED
    }

    public enum Outfits
    {
        BEGGAR,
        PEASANT,
        HEAVYARMOUR,
        LIGHTARMOUR,
        NAKED,
        NOBLE,
        MERCHANT,
        PRIEST,
        QUEEN,
        KING,
        WITCH,
        WARLOCK,
        BANDIT
    }
}
