/*
 * A protobuf-net contract holding a rectangle's four ints, with extensions that convert to and
 * from System.Drawing.Rectangle.
 */
using System.Drawing;
using ProtoBuf;

namespace Evvetia.Common.Infrastructure.MetaData
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class RectangleProto
    {
        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }

    public static class RectangleProtoExtension
    {
        /// <summary>
        /// Despite its name, this builds a System.Drawing.Rectangle from the contract, with X, Y,
        /// Width and Height copied unchanged.
        /// </summary>
        public static Rectangle ToProto(this RectangleProto item)
        {
            return new Rectangle(item.X,item.Y,item.Width,item.Height);
        }

        /// <summary>
        /// Does the reverse, building a RectangleProto from a Rectangle; a round trip through both
        /// keeps all four values.
        /// </summary>
        public static RectangleProto ToRectangle(this Rectangle item)
        {
            return new RectangleProto { X = item.X, Y = item.Y, Width = item.Width, Height = item.Height };
        }
    }
}
