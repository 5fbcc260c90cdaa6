/*
 * Data contract with no XML namespace that says, for each of the four neighbouring cells, whether
 * it is not a wall.
 */
using System.Runtime.Serialization;

namespace MazeServer
{
    [DataContract (Namespace = "")]
    public class DirectionResponse
    {
        [DataMember]
        public bool North { get; set; }
        [DataMember]
        public bool East { get; set; }
        [DataMember]
        public bool South { get; set; }
        [DataMember]
        public bool West { get; set; }
    }
}
