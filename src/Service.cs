/*
 * Holds the state of one walk through a maze and answers the maze requests. The map is a bitmap
 * whose pixel colours mark free cells, walls and the target; it is decoded lazily and read one
 * pixel at a time to classify a cell. MoveTo changes the position in place, then classifies the
 * new cell to set the state, while GetDirections checks the four neighbours. Setters raise
 * PropertyChanged so a bound view can follow them. The constructor calls Reset, so the map, start
 * cell and delay exist before any request.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Media.Imaging;

namespace MazeServer
{
    public enum Direction { North, East, South, West }
    public enum State { OnTheWay, TargetReached, Failed }
    public enum FieldType { Free, Wall, Target, Unknown }

    public class Service : IMaze, INotifyPropertyChanged
    {
        public int Wait { get { return wait; } set { wait = value; OnPropertyChanged(); } }
        public State CurrentState { get { return currentState; } set { currentState = value; OnPropertyChanged(); } }
        public Position CurrentPosition { get { return currentPosition; } set { currentPosition = value; OnPropertyChanged(); } }
        /// <summary>
        /// Setting Picture clears the decoded bitmap, so the next cell lookup decodes the new map.
        /// </summary>
        public byte[] Picture { get { return picture; } set { picture = value; BitmapImage = null; OnPropertyChanged(); } }
        public BitmapImage BitmapImage { get { return bitmapImage; } set { bitmapImage = value; OnPropertyChanged(); } }

        private int wait;
        private State currentState;
        private Position currentPosition;
        private byte[] picture;
        private BitmapImage bitmapImage;

        public Service()
        {
            Reset();
        }

        private FieldType GetCurrentFieldType()
        {
            return GetFieldType(CurrentPosition.X, CurrentPosition.Y);
        }

        /// <summary>
        /// Decodes the map if needed, then copies every pixel as rows of three bytes per pixel
        /// (stride = width * 3) on each call; for a 10-pixel-wide map, cell (2, 1) is at index 1 *
        /// 30 + 3 * 2 = 36.
        /// </summary>
        private FieldType GetFieldType(int x, int y)
        {
            if (BitmapImage == null)
                BitmapImage = BitmapHelper.GetBitmap(picture);

            int stride = BitmapImage.PixelWidth * 3;
            int total = BitmapImage.PixelHeight * stride;
            byte[] underlyingByteValues = new byte[total];
            BitmapImage.CopyPixels(underlyingByteValues, stride, 0);

            int i = y * stride + 3 * x;
            byte b = underlyingByteValues[i];
            byte g = underlyingByteValues[i + 1];
            byte r = underlyingByteValues[i + 2];
            // Only pure white is free, pure black is a wall and pure red is the target; any other
            // colour is Unknown.
            if (r == 255 && g == 255 && b == 255)
                return FieldType.Free;
            if (r == 0 && g == 0 && b == 0)
                return FieldType.Wall;
            if (r == 255 && g == 0 && b == 0)
                return FieldType.Target;

            return FieldType.Unknown;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Each flag is true unless the neighbour is a wall, so Unknown cells count as open.
        /// </summary>
        public DirectionResponse GetDirections()
        {
            return new DirectionResponse
            {
                North = GetFieldType(CurrentPosition.X, CurrentPosition.Y - 1) != FieldType.Wall,
                East = GetFieldType(CurrentPosition.X + 1, CurrentPosition.Y) != FieldType.Wall,
                South = GetFieldType(CurrentPosition.X, CurrentPosition.Y + 1) != FieldType.Wall,
                West = GetFieldType(CurrentPosition.X - 1, CurrentPosition.Y) != FieldType.Wall
            };
        }

        public PositionResponse GetPosition()
        {
            return new PositionResponse() { Position = CurrentPosition };
        }

        public StateResponse GetState()
        {
            return new StateResponse { State = CurrentState.ToString() };
        }

        /// <summary>
        /// Does nothing once the target is reached or the walk has failed. Enum.Parse matches the
        /// direction name case-sensitively, also accepts numeric strings such as "2" for South, and
        /// throws on other text.
        /// </summary>
        public void MoveTo(string directionStr)
        {
            if (CurrentState != State.OnTheWay)
                return;

            Direction direction = (Direction)Enum.Parse(typeof(Direction), directionStr);

            switch (direction)
            {
                case Direction.North:
                    CurrentPosition.Y--;
                    break;
                case Direction.East:
                    CurrentPosition.X++;
                    break;
                case Direction.South:
                    CurrentPosition.Y++;
                    break;
                case Direction.West:
                    CurrentPosition.X--;
                    break;
            }

            // An Unknown cell leaves the state as it was, so the walk goes on.
            switch (GetCurrentFieldType())
            {
                case FieldType.Free:
                    CurrentState = State.OnTheWay;
                    break;
                case FieldType.Target:
                    CurrentState = State.TargetReached;
                    break;
                case FieldType.Wall:
                    CurrentState = State.Failed;
                    break;
            }
            // Blocks the request thread for Wait milliseconds after each move.
            Thread.Sleep(Wait);
        }

        /// <summary>
        /// Starts over on map 1 at cell (1, 1) with a 250 ms delay; setting Picture first also
        /// clears the cached bitmap.
        /// </summary>
        public void Reset()
        {
            Picture = MapLoader.LoadMap(1);
            CurrentState = State.OnTheWay;
            CurrentPosition = new Position() { X = 1, Y = 1 };
            Wait = 250;
        }
    }
}
