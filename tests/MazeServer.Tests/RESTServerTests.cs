/*
 * Runs the REST host in process against a maze double and checks it over real HTTP on
 * localhost:3000. HostFixture opens the host once for the test class, and xUnit hands that same
 * fixture, and so the same FakeMaze, to every test. GET tests compare the returned XML text with
 * the double's fixed answers. POST tests check what the double recorded from the route.
 */
using System.Net;
using Xunit;

namespace MazeServer.Tests
{
    /// <summary>
    /// Opens the project's own RESTServer once on port 3000, with a maze double behind it.
    /// </summary>
    public class HostFixture
    {
        /// <summary>
        /// Exposed so tests can read what the host passed on to the maze.
        /// </summary>
        public FakeMaze Maze { get; } = new FakeMaze();

        public HostFixture()
        {
            new RESTServer().OpenHost(Maze);
        }
    }

    public class FakeMaze : IMaze
    {
        public string LastDirection;
        public int Resets;

        public DirectionResponse GetDirections()
        {
            // A mix of true and false shows that each flag comes through as set.
            return new DirectionResponse { North = false, East = true, South = true, West = false };
        }

        public PositionResponse GetPosition()
        {
            return new PositionResponse { Position = new Position { X = 3, Y = 4 } };
        }

        public StateResponse GetState()
        {
            return new StateResponse { State = State.TargetReached.ToString() };
        }

        public void MoveTo(string directionStr)
        {
            // Stores the route segment unparsed, so the test sees exactly what the UriTemplate
            // bound.
            LastDirection = directionStr;
        }

        public void Reset()
        {
            Resets++;
        }
    }

    public class RESTServerTests : IClassFixture<HostFixture>
    {
        private const string BaseAddress = "http://localhost:3000/";
        private readonly FakeMaze maze;

        public RESTServerTests(HostFixture fixture)
        {
            maze = fixture.Maze;
        }

        private static string Get(string path)
        {
            using (WebClient client = new WebClient())
            {
                return client.DownloadString(BaseAddress + path);
            }
        }

        private static void Post(string path)
        {
            using (WebClient client = new WebClient())
            {
                // Mono's host drops a POST that has no content type, so it is sent as curl -d sends it.
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                // The body is empty; both routes take their input from the path alone.
                client.UploadString(BaseAddress + path, "POST", "");
            }
        }

        [Fact]
        public void GetPositionAnswersPositionWithoutContractNamespace()
        {
            string xml = Get("position");

            // The trailing space allows attributes on the root element, so only its name is fixed.
            Assert.StartsWith("<PositionResponse ", xml);
            Assert.Contains("<Position><X>3</X><Y>4</Y></Position></PositionResponse>", xml);
            Assert.DoesNotContain("schemas.datacontract.org/2004/07/MazeServer", xml);
        }

        [Fact]
        public void GetDirectionsAndStateAnswerTheirElements()
        {
            // The elements are expected in alphabetical order, not in the order the double sets
            // them.
            Assert.Contains("<East>true</East><North>false</North><South>true</South><West>false</West></DirectionResponse>", Get("directions"));
            Assert.Contains("<State>TargetReached</State></StateResponse>", Get("state"));
        }

        [Fact]
        public void PostMoveToReachesMoveTo()
        {
            Post("moveto/East");

            Assert.Equal("East", maze.LastDirection);
        }

        [Fact]
        public void PostResetReachesReset()
        {
            // Resets is shared with every test on this fixture, so the test checks a rise of one
            // rather than an absolute count.
            int before = maze.Resets;

            Post("reset");

            Assert.Equal(before + 1, maze.Resets);
        }
    }
}
