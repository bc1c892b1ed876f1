/*
 * Exercises LabelObject's behaviour as the label editor relies on it: deep copies, box
 * normalising, handle and hit tests for boxes and lines, moving line ends, and reading a saved
 * object list back. Each test builds its objects from scratch and shares no state with the others.
 * The last test reaches LabelForm's private loader through reflection, so renaming that method or
 * changing its parameters breaks the test at run time, not at compile time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using LannoVel;
using Newtonsoft.Json;
using Xunit;

namespace LannoVel.Tests
{
    /// <summary>The rules the label editor rests on: copies, bounds, hit testing, line handles, saved form.</summary>
    public class LabelObjectTests
    {
        /// <summary>
        /// Setting objectclass to 2 is what makes GetBound treat the two construction points as
        /// opposite corners in the second bound test.
        /// </summary>
        private static LabelObject NewRectangle(Point start, Point end)
        {
            LabelObject o = new LabelObject(start, end);
            o.objectclass = 2;
            return o;
        }

        [Fact]
        public void CloneSharesNoListOrArrayWithTheOriginal()
        {
            LabelObject original = new LabelObject();
            original.id = 3;
            original.Variables.Add(new CommonClass.Variable { id = 1, data = "A" });
            original.groupidlist = new List<int> { 7 };
            original.imagedata = new byte[] { 1, 2 };

            LabelObject copy = original.Clone();
            // The element is read out, changed and stored back. If Clone had only copied the list
            // and kept the same Variable objects, the original's data would read "B" here.
            CommonClass.Variable v = copy.Variables[0];
            v.data = "B";
            copy.Variables[0] = v;
            copy.Variables.Add(new CommonClass.Variable());
            copy.groupidlist.Add(8);
            copy.imagedata[0] = 9;
            copy.id = 4;

            Assert.Equal("A", original.Variables[0].data);
            Assert.Single(original.Variables);
            Assert.Equal(new List<int> { 7 }, original.groupidlist);
            Assert.Equal(1, original.imagedata[0]);
            Assert.Equal(3, original.id);
        }

        [Fact]
        public void GetBoundOfATurnedObjectHasNoNegativeSize()
        {
            // A drawn object turned 180 degrees hands in its corners in reverse order.
            LabelObject text = new LabelObject();
            text.direction = 2;
            // FromLTRB with its corners reversed gives X 100, Y 60, width -80 and height -50.
            // GetBound must turn this into X 20, Y 10, width 80 and height 50.
            text.SetBound(Rectangle.FromLTRB(100, 60, 20, 10));
            Assert.Equal(Rectangle.FromLTRB(20, 10, 100, 60), text.GetBound());

            // A rectangle spans its two points whichever way round they lie.
            Assert.Equal(Rectangle.FromLTRB(10, 20, 50, 80), NewRectangle(new Point(50, 80), new Point(10, 20)).GetBound());
        }

        [Fact]
        public void NearPointNumbersTheHandlesAsTheResizeCodeReadsThem()
        {
            LabelObject o = new LabelObject();
            // The corners are (10,10), (110,10), (110,60) and (10,60). Handles 1 to 4 run
            // clockwise from the top left, and 5 to 8 are the edge midpoints top, right, bottom,
            // left.
            o.SetBound(new Rectangle(10, 10, 100, 50));
            Assert.Equal(1, o.NearPoint(10, 10));
            // The point is one pixel off the corner in both directions and still counts as handle
            // 2.
            Assert.Equal(2, o.NearPoint(111, 9));
            Assert.Equal(3, o.NearPoint(110, 60));
            Assert.Equal(4, o.NearPoint(10, 60));
            Assert.Equal(5, o.NearPoint(60, 10));
            Assert.Equal(6, o.NearPoint(110, 35));
            Assert.Equal(7, o.NearPoint(60, 60));
            Assert.Equal(8, o.NearPoint(10, 35));
            Assert.Equal(0, o.NearPoint(60, 35));
            Assert.True(o.Near(60, 35));
            // (7,7) lies three pixels outside the top-left corner, so Near allows a margin around
            // the box.
            Assert.True(o.Near(7, 7));
            Assert.False(o.Near(130, 35));
            // An object not drawn yet has no box to hit.
            Assert.False(new LabelObject().Near(0, 0));
        }

        [Fact]
        public void ALineIsHitAlongItsLengthAndByItsEnds()
        {
            LabelObject line = new LabelObject(new Point(0, 0), new Point(100, 100));
            line.LineWidth = 2;
            Assert.Equal(1, line.NearPoint(1, 1));
            Assert.Equal(2, line.NearPoint(100, 98));
            // The midpoint of a line is no handle, because a line has only its two end handles.
            Assert.Equal(0, line.NearPoint(50, 50));
            // The point (50,52) lies about 1.4 pixels from the line y = x, which is within reach.
            // The point (50,70) lies about 14 pixels off, and (120,120) is on the line extended
            // past its end.
            Assert.True(line.Near(50, 52));
            Assert.False(line.Near(50, 70));
            Assert.False(line.Near(120, 120));
        }

        [Fact]
        public void SetLinePointMovesTheEndTheHandleHolds()
        {
            LabelObject line = new LabelObject(new Point(0, 0), new Point(100, 0));
            // Handle 2 is the end point and handle 1 the start point. Moving one end leaves the
            // other where it was.
            line.SetLinePoint(2, new Point(150, 0));
            Assert.Equal(new Point(0, 0), line.StartPoint);
            Assert.Equal(new Point(150, 0), line.EndPoint);
            line.SetLinePoint(1, new Point(5, 0));
            Assert.Equal(new Point(5, 0), line.StartPoint);
            Assert.Equal(new Point(150, 0), line.EndPoint);
        }

        [Fact]
        public void ASavedObjectListReadsBackThroughTheLabelLoader()
        {
            LabelObject o = new LabelObject();
            o.id = 5;
            o.ObjectName = "Text-5";
            o.Xposition = 12.5f;
            o.textcolor = Color.FromArgb(255, 10, 20, 30);
            o.lineColor = Color.Red;
            o.Variables.Add(new CommonClass.Variable { id = 1, data = "ABC", sharename = "" });
            o.datachild_IDs = "1";
            // As LabelForm saves the object list.
            string text = JsonConvert.SerializeObject(new List<LabelObject> { o });

            MethodInfo deserialize = typeof(LabelForm).GetMethod("DeserializeText", BindingFlags.Static | BindingFlags.NonPublic);
            // The loader takes the target type and the JSON text, mirroring what SerializeObject
            // wrote.
            List<LabelObject> read = (List<LabelObject>)deserialize.Invoke(null, new object[] { typeof(List<LabelObject>), text });

            LabelObject r = Assert.Single(read);
            Assert.Equal(5, r.id);
            Assert.Equal("Text-5", r.ObjectName);
            Assert.Equal(12.5f, r.Xposition);
            // The colours are compared through ToArgb, because Color equality also compares names,
            // so a named colour and an equal ARGB value would not match.
            Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), r.textcolor.ToArgb());
            // After reading, lineColorArgb must hold the ARGB value of the lineColor that was
            // saved.
            Assert.Equal(Color.Red.ToArgb(), r.lineColorArgb);
            Assert.Equal("ABC", r.Variables[0].data);
            Assert.Equal("1", r.datachild_IDs);
        }
    }
}
