using System.ServiceModel;
using System.ServiceModel.Web;

namespace MazeServer
{
    /// <summary>
    /// The REST contract that RESTServer hosts on http://localhost:3000/, answered in XML.
    /// </summary>
    [ServiceContract]
    public interface IMaze
    {
        /// <summary>
        /// GET directions: which neighbouring fields are not walls.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "directions")]
        DirectionResponse GetDirections();

        [OperationContract]
        [WebGet(UriTemplate = "position")]
        PositionResponse GetPosition();

        [OperationContract]
        [WebGet(UriTemplate = "state")]
        StateResponse GetState();

        /// <summary>
        /// POST moveto/{directionStr}: one field to North, East, South or West.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "moveto/{directionStr}")]
        void MoveTo(string directionStr);

        /// <summary>
        /// POST reset: map 1, the start field and the state OnTheWay again.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "reset")]
        void Reset();
    }
}
