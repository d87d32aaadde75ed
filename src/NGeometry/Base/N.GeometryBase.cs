/*
 * Defines the base for a drawable shape: a position vec, visibility and a hidden flag, plus
 * abstract mouse hit-testing, translation, movement, removal and logging for subclasses.
 */
using JALVETEC.Core.NGeometry;

namespace JALVETEC.Core.NGeometry.Base
{
    abstract public class AbstractGeometryBase
	{
		public NVector3d vec = new NVector3d(0, 0, 0);

		public double visibility = 1.0;
		public bool isHidden = false;

		public AbstractGeometryBase()
		{
		}

		abstract public string GetLog();

		abstract public bool IsMouseInside(double x, double y);
		abstract public void Translate(double x, double y);
		abstract public void Move(double x, double y);
		abstract public void Remove();
	}
}
