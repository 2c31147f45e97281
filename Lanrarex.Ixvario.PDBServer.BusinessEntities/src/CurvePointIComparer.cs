using System;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Orders curve points by PointNo, lowest first.
    /// </summary>
    public class CurvePointIComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            return ((CurvePoint)x).PointNo.CompareTo(((CurvePoint)y).PointNo);
        }
    }
}
