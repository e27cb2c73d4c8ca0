/*
 * Packet60 adds no members to Packet10, and its constructor only runs the base constructor.
 */
using REX.Common;
using REX.Steel.Interface;
using REX.Common.Geometry;

namespace REX.ImportExport.Sdnf.DB
{
    /// <summary>
    /// SDNF Steel Grid 
    /// </summary>
    public class Packet60: Packet10
    {
        public Packet60(): base()
        {
           
        }
    }
}
