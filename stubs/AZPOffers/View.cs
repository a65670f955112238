// Stand-in for the partner-offer SDK (AZPOffers), an ad library that can't be had here. It keeps
// only what this program reads of an offer: its texts and the script that installs it, read from
// the offers server's JSON.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AZPOffers
{
    [DataContract]
    public class View
    {
        [DataMember(Name = "texts")]
        public Dictionary<string, string> Texts { get; set; }

        [DataMember(Name = "script")]
        public string Script { get; set; }
    }
}
