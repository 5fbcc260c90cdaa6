/*
 * Cell coordinates of the walker, serialized as a data contract with no XML namespace. Every set
 * of X or Y raises PropertyChanged, so code holding this object sees changes made to it in place,
 * as the service makes on each move.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace MazeServer
{
    [DataContract (Namespace = "")]
    public class Position : INotifyPropertyChanged
    {
        [DataMember]
        public int X { get { return x; } set { x = value; OnPropertyChanged(); } }
        [DataMember]
        public int Y { get { return y; } set { y = value; OnPropertyChanged(); } }

        private int x;
        private int y;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, X or Y, when no name is passed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
