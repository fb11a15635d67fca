/*
 * Static pass-throughs to MongoMap: Init calls InitConversao with false, and Stop calls
 * StopConversao, with no state kept here.
 */
using MelriRa.Infrastructure.Data.Core.Mappings;

namespace TalriBex.Framework.Mappigns
{
    public class MongoMapConversor
    {
        public static void Init()
        {
            MongoMap.InitConversao(false);
        }

        public static void Stop()
        {
            MongoMap.StopConversao();
        }
    }
}
