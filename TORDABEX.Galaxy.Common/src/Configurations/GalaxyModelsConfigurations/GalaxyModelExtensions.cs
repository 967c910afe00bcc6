/*
 * Converts panel ids for zones, outputs and groups into numbers, and converts group numbers back
 * into ids. Zone and output ids are numeric strings read by position: one digit for the expander
 * type, two for the bus address, and one for the point within that expander. The model's family,
 * Dimension or Flex, chooses the formula. For Dimension, the switchRIO flag decides whether type
 * 1, bus 1 is numbered relatively or with the general formula. Zone and output conversions return
 * -1 for an id that does not parse as an integer. Group ids follow one fixed letter-digit scheme
 * for every model.
 */
using System;
using TORDABEX.Galaxy.Common.Definitions;

namespace TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations
{
    public static class GalaxyModelExtensions
    {
        // Group ids: letters A-D, each with the digits 1-8.
        const char GROUP_FIRST_LETTER = 'A';
        /// <summary>
        /// Four letters times eight digits caps group numbers at 32, the upper bound checked in
        /// ConvertGroupNumberToId.
        /// </summary>
        const int GROUP_LETTERS = 4;
        const int GROUPS_PER_LETTER = 8;

        /// <summary>
        /// Returns -1 for a non-integer id and throws NotImplementedException for a code in neither
        /// family. Every defined GalaxyModelCodes value belongs to one family, so the throw is
        /// reached only for an undefined cast value.
        /// </summary>
        public static int ConvertZoneIdToNumber(this IGalaxyModel model, string zoneId, bool switchRIO)
        {
            model.GetZones();

            if (IsDimensionFamily(model))
            {
                int zoneNumber;
                if (TryGetDimensionZoneNumberFrom(zoneId, out zoneNumber, switchRIO))
                {
                    return zoneNumber;
                }
                else return -1;
            }
            else if (IsFlexFamily(model))
            {
                int zoneNumber;
                if (TryGetFlexZoneNumberFrom(zoneId, out zoneNumber))
                {
                    return zoneNumber;
                }
                else return -1;
            }
            else
                throw new NotImplementedException($"Not implemented ConvertZoneIdToNumber for Model={model.ModelCode}");
        }

        /// <summary>
        /// Digit 0 is the expander type, digits 1-2 the bus address and digit 3 the zone. A numeric
        /// id shorter than four characters makes Substring throw, and characters after the fourth
        /// are ignored.
        /// </summary>
        static bool TryGetDimensionZoneNumberFrom(string zoneId, out int zoneNumber, bool switchRIO)
        {
            bool isValid = false;
            zoneNumber = 0;

            if (int.TryParse(zoneId, out int intId))
            {
                int typeOfExpander = int.Parse(zoneId.Substring(0, 1));
                int busExpander = int.Parse(zoneId.Substring(1, 2));
                int zoneExpander = int.Parse(zoneId.Substring(3, 1));

                // For example, "0053" gives 5*8+3 = 43.
                if (typeOfExpander == 0) //Local inputs
                { 
                    zoneNumber = (busExpander * GalaxyConstants.ZONES_PER_EXPANDER) + zoneExpander;  
                    return true;
                }
                else if (typeOfExpander == 1 && busExpander == 0) // Exp0 => Local expansor
                {
                    // For example, "1004" gives 4.
                    zoneNumber = zoneExpander;
                }
                else if (typeOfExpander == 1 && busExpander == 1 && switchRIO == false) // Exp1 => Local expansor
                {
                    // Taken only when switchRIO is false: "1012" gives 1*8+2 = 10. With switchRIO
                    // true, the same id goes to the general formula and gives 26.
                    zoneNumber = (busExpander * GalaxyConstants.ZONES_PER_EXPANDER) + zoneExpander; //Relative numbering (post message 1)
                }
                else
                {
                    // Places ((type-1)*16+2) whole expanders of 8 zones before this type, then
                    // adds bus*8+zone. So "1023" gives 2*8+2*8+3 = 35, and "2034" gives 18*8+3*8+4
                    // = 172.
                    zoneNumber = (((typeOfExpander-1)*GalaxyConstants.EXPANDER_IN_BUS)+GalaxyConstants.EXTRA_EXPANDERS_BUS1RIO)*GalaxyConstants.ZONES_PER_EXPANDER + busExpander * GalaxyConstants.ZONES_PER_EXPANDER + zoneExpander;
                }
                return true;
            }
            return isValid;
        }

        /// <summary>
        /// The first digit is never read, so "1023" and "0023" give the same number. Buses 0 and 1
        /// hold 8 zones each, and from bus 2 on an extra 16 is added. So "0012" gives 10, and
        /// "0023" gives 16+16+3 = 35.
        /// </summary>
        static bool TryGetFlexZoneNumberFrom(string zoneId, out int zoneNumber)
        {
            bool isValid = false;
            zoneNumber = 0;

            if (int.TryParse(zoneId, out int intId))
            {
                int busExpander = int.Parse(zoneId.Substring(1, 2));
                int zoneExpander = int.Parse(zoneId.Substring(3, 1));

                if (busExpander <= 1)
                {
                    zoneNumber = busExpander * GalaxyConstants.ZONES_PER_EXPANDER + zoneExpander;  //local and Exp0 -> 8 inputs by expander
                }
                else
                {
                    zoneNumber = GalaxyConstants.ZONES_PER_EXPANDER * 2 + busExpander * GalaxyConstants.ZONES_PER_EXPANDER + zoneExpander; //other expanders -> 8 inputs by expander
                }
                return true;
            }
            return isValid;
        }


        /// <summary>
        /// Same dispatch as ConvertZoneIdToNumber, with 4 outputs per expander. It returns -1 for a
        /// non-integer id and throws for a code in neither family.
        /// </summary>
        public static int ConvertOutputIdToNumber(this IGalaxyModel model, string outputId, bool switchRIO)
        {
            if (IsDimensionFamily(model))
            {
                if (TryGetDimensionOutputNumberFrom(outputId, out int outputNumber, switchRIO))
                {
                    return outputNumber;
                }
                else return -1;
            }
            else if (IsFlexFamily(model))
            {
                if (TryGetFlexOutputNumberFrom(outputId, out int flexOutputNumber))
                {
                    return flexOutputNumber;
                }
                else return -1;
            }
            else
                throw new NotImplementedException($"Not implemented ConvertZoneIdToNumber for Model={model.ModelCode}");
        }
        /// <summary>
        /// Same branches and digit layout as the zone version, using OUTPUTS_PER_EXPANDER. So
        /// "0021" gives 9, "1023" gives 2*4+2*4+3 = 19, and "2034" gives 18*4+3*4+4 = 88.
        /// </summary>
        static bool TryGetDimensionOutputNumberFrom(string outputId, out int outputNumber, bool switchRIO)
        {
            bool isValid = false;
            outputNumber = 0;

            if (int.TryParse(outputId, out int intId))
            {
                int typeOfExpander = int.Parse(outputId.Substring(0, 1));
                int busExpander = int.Parse(outputId.Substring(1, 2));
                int outputExpander = int.Parse(outputId.Substring(3, 1));

                if (typeOfExpander == 0) //Local outputs
                {
                    outputNumber = (busExpander * GalaxyConstants.OUTPUTS_PER_EXPANDER) + outputExpander;
                    return true;
                }
                else if (typeOfExpander == 1 && busExpander == 0) // Exp0 => Local expansor
                {
                    outputNumber = outputExpander;
                }
                else if (typeOfExpander == 1 && busExpander == 1 && switchRIO == false) // Exp1 => Local expansor
                {
                    outputNumber = (busExpander * GalaxyConstants.OUTPUTS_PER_EXPANDER) + outputExpander;
                }
                else
                {
                    outputNumber = (((typeOfExpander - 1) * GalaxyConstants.EXPANDER_IN_BUS) + GalaxyConstants.EXTRA_EXPANDERS_BUS1RIO) * GalaxyConstants.OUTPUTS_PER_EXPANDER + busExpander * GalaxyConstants.OUTPUTS_PER_EXPANDER + outputExpander;
                }
                return true;
            }
            return isValid;
        }

        /// <summary>
        /// The first digit is ignored here too. "0013" gives 4+3 = 7, and "0023" gives 8+8+3 = 19.
        /// </summary>
        static bool TryGetFlexOutputNumberFrom(string outputId, out int outputNumber)
        {
            bool isValid = false;
            outputNumber = 0;

            if (int.TryParse(outputId, out int intId))
            {
                int busExpander = int.Parse(outputId.Substring(1, 2));
                int outputExpander = int.Parse(outputId.Substring(3, 1));

                if (busExpander <= 1)
                {
                    outputNumber = busExpander * GalaxyConstants.OUTPUTS_PER_EXPANDER + outputExpander;  //local and Exp0 -> 4 outputs by expander
                }
                else
                {
                    outputNumber = GalaxyConstants.OUTPUTS_PER_EXPANDER * 2 + busExpander * GalaxyConstants.OUTPUTS_PER_EXPANDER + outputExpander; //other expanders -> 4 outputs by expander
                }
                return true;
            }
            return isValid;
        }




        /// <summary>
        /// Group ids are a letter A-D and a digit 1-8, numbered 8 per letter: A1..A8 give 1..8, B1
        /// gives 9 and D8 gives 32. Returns -1 for any other id. The numbering is the same for
        /// every family.
        /// </summary>
        public static int ConvertGroupIdToNumber(this IGalaxyModel model, string groupId)
        {
            if (string.IsNullOrEmpty(groupId) || groupId.Length != 2)
                return -1;

            // ToUpperInvariant lets "b3" match like "B3", giving 1*8+3 = 11. A character before
            // 'A' gives a negative letter, which the range check rejects.
            int letter = char.ToUpperInvariant(groupId[0]) - GROUP_FIRST_LETTER;
            // A non-digit second character falls outside 1..8, as do '0' and '9', so all of them
            // give -1.
            int digit = groupId[1] - '0';

            if (letter < 0 || letter >= GROUP_LETTERS || digit < 1 || digit > GROUPS_PER_LETTER)
                return -1;

            return letter * GROUPS_PER_LETTER + digit;
        }

        /// <summary>
        /// Inverse of ConvertGroupIdToNumber: 1 gives "A1", 9 gives "B1", 32 gives "D8". Returns
        /// null for numbers outside 1..32, including 0 (the whole panel).
        /// </summary>
        public static string ConvertGroupNumberToId(this IGalaxyModel model, int groupNumber)
        {
            if (groupNumber < 1 || groupNumber > GROUP_LETTERS * GROUPS_PER_LETTER)
                return null;

            // Integer division picks the letter: 16 gives 15/8 = 1, which is 'B', and 15%8+1 = 8,
            // so the result is "B8".
            char letter = (char)(GROUP_FIRST_LETTER + (groupNumber - 1) / GROUPS_PER_LETTER);
            int digit = (groupNumber - 1) % GROUPS_PER_LETTER + 1;

            return letter.ToString() + digit.ToString();
        }

        /// <summary>
        /// Families are identified by model code only; a new code has to be added here or in
        /// IsFlexFamily, or conversions throw. Generic uses the Dimension numbering.
        /// </summary>
        public static bool IsDimensionFamily(this IGalaxyModel model) {
            return model.ModelCode == GalaxyModelCodes.GD048 || model.ModelCode == GalaxyModelCodes.GD096 || model.ModelCode == GalaxyModelCodes.GD264 || model.ModelCode == GalaxyModelCodes.GD520 || model.ModelCode == GalaxyModelCodes.Generic;
        }

        /// <summary>
        /// No code is in both families, and together the two families cover every defined code.
        /// </summary>
        public static bool IsFlexFamily(this IGalaxyModel model)
        {
            return model.ModelCode == GalaxyModelCodes.FX020 || model.ModelCode == GalaxyModelCodes.FX050 || model.ModelCode == GalaxyModelCodes.FX100;
        }
    }
}
