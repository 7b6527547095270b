/*
 * Checks that each network's spot information, written both by SerializeSpotInfoJson and by
 * SerializeSpotInfoCSV, reduces to one key/value table of strings. It also checks that
 * RestoreSpotInfo on a fresh instance of the same type rebuilds an object that writes both forms
 * back exactly. Make builds one filled setting per network. TableOfJson and TableOfCsv turn either
 * form into the string table that Restore hands to RestoreSpotInfo. A second test checks that
 * Nend's numeric spot id stays a number in JSON and that a non-numeric value for it throws on
 * restore.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using jp.co.lanvivia.ad;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The ad spot setting's network information: written as JSON and as CSV for the ad SDK, and restored from the
    /// key/value table either of them holds.
    /// </summary>
    public class AdInformationTests : EngineTest
    {
        [Theory]
        [InlineData(AdNetwork.Nend)]
        [InlineData(AdNetwork.Five)]
        [InlineData(AdNetwork.Chartboost)]
        [InlineData(AdNetwork.iMobile)]
        public void Spot_information_survives_json_and_csv(AdNetwork network)
        {
            AdInformation original = Make(network);
            string json = original.SerializeSpotInfoJson();
            string csv = original.SerializeSpotInfoCSV();

            // Both forms carry the same table.
            Assert.Equal(TableOfJson(json), TableOfCsv(csv));

            // Both restores are fed string-only tables, so RestoreSpotInfo must parse any numeric
            // field itself. Comparing the rewritten forms with the first ones shows that no field
            // is lost or reformatted on either path.
            AdInformation fromJson = Restore(original, TableOfJson(json));
            AdInformation fromCsv = Restore(original, TableOfCsv(csv));

            Assert.Equal(network, fromJson.GetAdNetwork());
            Assert.Equal(json, fromJson.SerializeSpotInfoJson());
            Assert.Equal(csv, fromJson.SerializeSpotInfoCSV());
            Assert.Equal(json, fromCsv.SerializeSpotInfoJson());
            Assert.Equal(csv, fromCsv.SerializeSpotInfoCSV());
        }

        [Fact]
        public void Nend_spot_id_is_a_number_and_must_restore_as_one()
        {
            var nend = (NendAdInformation)Make(AdNetwork.Nend);
            var json = (Dictionary<string, object>)MiniJSON.Json.Deserialize(nend.SerializeSpotInfoJson());
            // The JSON text 3172 has no '.', 'e' or 'E', so the MiniJSON stub returns it boxed as
            // a long. Assert.Equal compares boxed values, so the expected value must be 3172L, not
            // the int 3172.
            Assert.Equal(3172L, json["spotId"]);

            var broken = TableOfCsv(nend.SerializeSpotInfoCSV());
            broken["spotId"] = "spot-3172";
            // Only spotId is broken here, and the restore into a new instance must fail with
            // FormatException rather than keep a default or a partial value.
            Assert.Throws<FormatException>(() => ScriptableObject.CreateInstance<NendAdInformation>().RestoreSpotInfo(broken));
        }

        static AdInformation Make(AdNetwork network)
        {
            switch (network)
            {
                case AdNetwork.Nend:
                    var nend = ScriptableObject.CreateInstance<NendAdInformation>();
                    nend.spotId = 3172;
                    nend.apiKey = "a6b65f88470563d50234bd11d74b713b8d8f7118";
                    return nend;
                case AdNetwork.Five:
                    var five = ScriptableObject.CreateInstance<FiveAdInformation>();
                    five.applicationId = "51853";
                    five.spotId = "871265";
                    return five;
                case AdNetwork.Chartboost:
                    var chartboost = ScriptableObject.CreateInstance<ChartboostAdInformation>();
                    chartboost.appId = "56a1b2c3d4e5f60718293a4b";
                    chartboost.appSignature = "0f1e2d3c4b5a69788796a5b4c3d2e1f0a1b2c3d4";
                    return chartboost;
                // The default branch also serves iMobile, the last InlineData case.
                default:
                    var imobile = ScriptableObject.CreateInstance<ImobileAdInformation>();
                    imobile.publisherId = "34816";
                    imobile.mediaId = "135179";
                    imobile.spotId = "342407";
                    return imobile;
            }
        }

        static AdInformation Restore(AdInformation like, Dictionary<string, string> table)
        {
            // Creating the instance by runtime type gives a new, empty object of the same
            // subclass, so nothing from the original carries over except what the table holds.
            var restored = (AdInformation)ScriptableObject.CreateInstance(like.GetType());
            restored.RestoreSpotInfo(table);
            return restored;
        }

        static Dictionary<string, string> TableOfJson(string json)
        {
            // The invariant culture keeps numbers culture-neutral. For example, the long 3172
            // becomes "3172", the same text the CSV holds, so the two tables compare equal.
            return ((Dictionary<string, object>)MiniJSON.Json.Deserialize(json))
                .ToDictionary(p => p.Key, p => Convert.ToString(p.Value, CultureInfo.InvariantCulture));
        }

        // "key,value,key,value"
        static Dictionary<string, string> TableOfCsv(string csv)
        {
            string[] fields = csv.Split(',');
            // Field 2i is a key and field 2i+1 is its value: "spotId,3172,apiKey,k" gives two
            // pairs. An odd trailing field is dropped by the integer division. A repeated key
            // makes ToDictionary throw, and a comma inside a value would shift every later pair.
            return Enumerable.Range(0, fields.Length / 2).ToDictionary(i => fields[2 * i], i => fields[2 * i + 1]);
        }
    }
}
