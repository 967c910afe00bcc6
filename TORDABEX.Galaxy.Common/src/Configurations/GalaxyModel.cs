/*
 * Describes a Galaxy panel model and produces the group, zone and output identifiers it offers.
 * GetModels reads the GalaxyModelConfigurations section from the executing assembly's config file.
 * When that section is absent, it falls back to four built-in models. GetModel picks one model by
 * code from that list. The built-in instances hold counts, and their Get methods generate
 * identifiers in a fixed pattern until each count is reached.
 */
using TORDABEX.Galaxy.Common.Properties;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;

namespace TORDABEX.Galaxy.Common.Configurations
{
    public class GalaxyModel : IGalaxyModel
    {
        #region STATIC METHODS

        /// <summary>
        /// Compares each model code's enum name with the given text. Single throws if no model
        /// matches or if more than one does. Every call rereads the configuration through
        /// GetModels.
        /// </summary>
        public static IGalaxyModel GetModel(string code)
        {
            return GetModels().Where(g => g.ModelCode.ToString() == code).Single();
        }

        public static IGalaxyModel GetModel(GalaxyModelCodes code)
        {
            return GetModels().Where(g => g.ModelCode == code).Single();
        }

        public static IList<IGalaxyModel> GetModels()
        {
            // OpenExeConfiguration opens the config file that belongs to this assembly's location.
            // The as-cast yields null when the section is missing or is of another type.
            GalaxyModelConfigurations section = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location).GetSection("GalaxyModelConfigurations") as GalaxyModelConfigurations;

            if (section == null)
            {
                // The arguments are code, description, groups, zones and outputs. For example,
                // GD-96 has 16 groups, 96 zones and 48 outputs.
                return new List<IGalaxyModel>
                {
                    new GalaxyModel(GalaxyModelCodes.GD048, "Galaxy Dimension GD-48", 8, 48, 24),
                    new GalaxyModel(GalaxyModelCodes.GD096, "Galaxy Dimension GD-96", 16, 96, 48),
                    new GalaxyModel(GalaxyModelCodes.GD264, "Galaxy Dimension GD-264", 32, 264, 132),
                    new GalaxyModel(GalaxyModelCodes.GD520, "Galaxy Dimension GD-520", 32, 520, 260),
                };
            }

            // Configured entries are read as IGalaxyModel; OfType skips any element that does not
            // implement it.
            return section.Models.OfType<IGalaxyModel>().ToList();
        }

        #endregion

        public GalaxyModelCodes ModelCode { get; private set; }
        public string Description { get; private set; }

        /// <summary>
        /// These counts bound how many identifiers GetGroups, GetZones and GetOutputs generate for
        /// this instance.
        /// </summary>
        private int groupsCount;
        private int zonesCount;
        private int outputsCount;

        public GalaxyModel(GalaxyModelCodes modelcode, string description, int groups, int zones, int outputs)
        {
            ModelCode = modelcode;
            Description = description;
            zonesCount = zones;
            groupsCount = groups;
            outputsCount = outputs;
        }

        /// <summary>
        /// Builds letter-digit names from A1..A8 through D1..D8 and stops once groupsCount names
        /// exist; for example, 16 groups give A1–A8 and B1–B8. At most 32 names come out whatever
        /// the count, because only the letters A to D are used. The shared counter i advances only
        /// in the inner loop, and both loop conditions check it.
        /// </summary>
        public List<string> GetGroups()
        {
            int groupFirstLetterStart = 'A';
            int groupFirstLetterFinal = 'D';

            int groupSecondDigitStart = 1;
            int groupSecondDigitFinal = 8;

            List<string> groups = new List<string>();

            for (int i = 0, curr = groupFirstLetterStart;
                    i < groupsCount && curr <= groupFirstLetterFinal;
                    curr++)
            {
                for (int j = groupSecondDigitStart;
                        i < groupsCount && j <= groupSecondDigitFinal;
                        j++, i++)
                {
                    string group = ((char)curr).ToString() + j.ToString();

                    groups.Add(group);
                }
            }

            return groups;
        }

        /// <summary>
        /// Zone ids are a first digit from 1 to 4, a two-digit block from 00 to 15 and a last digit
        /// from 1 to 8. For example, 1001..1008 is followed by 1011. This caps the generated ids at
        /// 4 × 16 × 8 = 512.
        /// </summary>
        public List<string> GetZones()
        {
            int zoneFirstDigitStart = 1;
            int zoneFirstDigitFinal = 4;

            int zoneSecondAndThirdDigitStart = 0;
            int zoneSecondAndThirdDigitFinal = 15;

            int zoneFourthDigitStart = 1;
            int zoneFourthDigitFinal = 8;

            var zones = GetItems(
                            zoneFirstDigitStart, zoneFirstDigitFinal,
                            zoneSecondAndThirdDigitStart, zoneSecondAndThirdDigitFinal,
                            zoneFourthDigitStart, zoneFourthDigitFinal,
                            zonesCount);

            if (ModelCode == GalaxyModelCodes.GD520)
            {
                // For GD520 the generator stops at 512 ids, and these eight extra ids, 0011 to
                // 0018, bring the total to 520.
                for (int i = 11; i <= 18; i++)
                {
                    string no = "00" + i.ToString("00");

                    zones.Add(no);
                }
            }

            return zones;
        }

        /// <summary>
        /// Same pattern as zones but with the last digit from 1 to 4, e.g. 1001..1004 then 1011, so
        /// at most 4 × 16 × 4 = 256 ids are produced.
        /// </summary>
        public List<string> GetOutputs()
        {
            int firstDigitStart = 1;
            int firstDigitFinal = 4;

            int secondAndThirdDigitStart = 0;
            int secondAndThirdDigitFinal = 15;

            int fourthDigitStart = 1;
            int fourthDigitFinal = 4;

            return GetItems(
                        firstDigitStart, firstDigitFinal,
                        secondAndThirdDigitStart, secondAndThirdDigitFinal,
                        fourthDigitStart, fourthDigitFinal,
                        outputsCount);
        }

        /// <summary>
        /// Three nested counters form first digit + zero-padded two-digit middle + last digit. i
        /// counts ids across all loops and is tested in every loop condition, so generation stops
        /// at exactly max or when the ranges run out. The first and last parts are not padded, so a
        /// value above 9 there would make the id longer.
        /// </summary>
        private List<string> GetItems(int initialFirstDigit, int finalFirstDigit,
                                        int initialSecondAndThirdDigits, int finalSecondAndThirdDigits,
                                        int initialFourthDigit, int finalFourthDigit, int max)
        {
            List<string> output = new List<string>();

            for (int i = 0, first = initialFirstDigit;
                    i < max && first <= finalFirstDigit;
                    first++)
            {
                for (int j = initialSecondAndThirdDigits;
                        i < max && j <= finalSecondAndThirdDigits;
                        j++)
                {
                    for (int r = initialFourthDigit;
                            i < max && r <= finalFourthDigit;
                            i++, r++)
                    {
                        string id = first.ToString() + j.ToString("00") + r.ToString();

                        output.Add(id);
                    }
                }
            }

            return output;
        }
    }
}
