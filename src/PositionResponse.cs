/*
 * Wraps the current Position so it is serialized under a Position element.
 */
using System.Runtime.Serialization;

namespace MazeServer
{
    [DataContract(Namespace = "")]
    public class PositionResponse
    {
        [DataMember]
        public Position Position { get; set; }
    }
}
