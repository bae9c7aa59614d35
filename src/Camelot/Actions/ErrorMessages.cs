/*
 * Holds the message text that actions report when they reject arguments or fail, for example the
 * argumentIsSelf text that the Attack and Cast constructors pass to ActionArgumentException. Fixed
 * messages are string constants. Messages that name something are built by small methods that
 * insert the caller's value into a template. Nothing here keeps state; callers just read a field
 * or call a method when they build an exception or a failure.
 */
using System;

namespace Camelot.Actions
{
    /// <summary>
    /// All possible messages that can be returned by Actions.
    /// </summary>
    public static class ErrorMessages
    {

        /// <summary>
        /// Only this constant, the next three, and the two effect messages are public, so code
        /// outside the assembly can refer to them; all other members are internal.
        /// </summary>
        public const string targetNotEntity = "Specified argument must be an entity";
        public const string targetNotCharacter = "Specified argument must be a character";
        public const string targetNotFurniture = "Specified argument must be of type furniture";
        public const string targetNotItem = "Specified argument must be an item";
        internal const string targetNotDoor = "Specified target must be an exit";
        internal const string doorNotExisting = "Specified exit does not exist";
        public const string effectNotExisting = "Specified effect does not exist";
        public const string effectNotEnabled = "Specified effect is not enabled on the target";
        internal const string expressionNotExisting = "Specified expression does not exist";
        internal const string itemNotExisting = "Specified item does not exist";
        internal const string characterNotExisting = "Specified character does not exist";
        internal const string outfitNotExisting = "Specified outfit does not exist";
        internal const string itemTypeNotExisting = "Specified item type does not exist";
        internal const string placeTypeNotExisting = "Specified place type does not exist";
        internal const string colorNotExisting = "Specified color does not exist";
        internal const string hairstyleNotExisting = "Specified hairstyle does not exist";
        /// <summary>
        /// SetCameraMode lowercases its argument and raises this unless the result is "track",
        /// "follow" or "focus", so "Track" is accepted but "tracking" is not.
        /// </summary>
        internal const string cameraModeNotExisting = "Specified camera mode does not exist";
        internal const string furnitureNotExisting = "Specified furniture does not exist";
        internal const string characterLocked = "Character is being used by another action";
        internal const string pathBlocked = "The path to the target is blocked";
        internal const string keyboardInterrupt = "Action was interrupted by keyboard input";
        internal const string placeChanged = "Specified target is no longer in the place";
        internal const string stringIsNull = "Specified string must not be null";
        /// <summary>
        /// Attack always compares its two names with exact string Equals. Cast does so only when a
        /// target is given. Names that differ only in case don't trigger it.
        /// </summary>
        internal const string argumentIsSelf = "Target must not be the same entity";
        internal const string targetNotInPlace = "Target must be in the same place as the character";
        internal const string entityAlreadyExists = "An entity with the same name already exists";
        internal const string itemNotOnSurface = "Item must be already placed on a surface";
        internal const string chairOccupied = "The chair is already occupied by another entity";
        internal const string surfaceOccupied = "The surface is already occupied by another entity";
        internal const string positionNotValid = "The specified target is not a valid position";
        internal const string alreadyInList = "The specified argument already exists in the list";
        internal const string soundNotExisting = "The specified sound effect does not exist";
        internal const string targetNotExisting = "The specified target does not exist";
        internal const string characterNotInPlace = "The camera focus must be within a place when camera mode is set to Track.";
        internal const string animationTimeOut = "Action timed out! Possible reasons maybe that the character is sitting, sleeping, or kneeling that prevent them from performing other actions";
        internal const string requiresRealValue = "Action requires a real number";
        internal const string iconAlreadyEnabled = "An icon with the same name has already been enabled for this object";
        internal const string versionCheckFailed = "The current version of the Camelot is not compatible with your code";
        internal const string bodyTypeNotExisting = "The specified body type does not exist";
        internal const string failedToDisable = "Failed to disable the specified icon for this object";

        /// <summary>
        /// Only the name is lowercased for the comparison, so "IPosition" in any casing becomes a
        /// readable phrase. Any other name is inserted unchanged: "Furniture" yields "Specified
        /// Furniture does not exist". A null name throws at ToLower.
        /// </summary>
        internal static string ArgumentNull(string name)
        {
            if (name.ToLower().Equals("iposition"))
            {
                name = "Place, position, or entity";
            }
            return string.Format("Specified {0} does not exist", name);
        }

        /// <summary>
        /// Example: passing "Rain" yields "Failed to stop Rain. The specified sound is not
        /// playing."
        /// </summary>
        internal static string soundNotPlaying(string sound)
        {
            return string.Format("Failed to stop {0}. The specified sound is not playing.", sound);
        }

        internal static string FailedToParse(string actionString)
        {
            // The action string is inserted verbatim after the colon, with no quoting or escaping.
            return $"Failed to parse action: {actionString}";
        }
        /// <summary>
        /// This and the next member are static fields rather than const, so call sites read their
        /// values at run time instead of having them inlined when compiled.
        /// </summary>
        internal static string furnitureTimeOut = "The furniture failed to open or close for an unkown reason";
        internal static string RequiresFloats = "This action requires arguments of type float";
    }
}
