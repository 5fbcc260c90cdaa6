/*
 * Serializes the service state as its enum name: OnTheWay, TargetReached or Failed.
 */
using System.Runtime.Serialization;

namespace MazeServer
{
    [DataContract(Namespace = "")]
    public class StateResponse
    {
        [DataMember]
        public string State { get; set; }
    }
}
