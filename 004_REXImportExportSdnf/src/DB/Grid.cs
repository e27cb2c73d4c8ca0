/*
 * Plain data holders for one SDNF grid set and its grid lines, plus conversion of a line into a
 * steel grid member. GridSet groups a number, a declared line count, a description and a list of
 * GridElement values. Each GridElement holds a label and start and end points in SDNF units.
 * ToSteelMember copies the label and converts all six coordinates into interface lengths through
 * the extension's SdnfUnits.
 */
namespace REX.ImportExport.Sdnf.DB
{
    using System;
    using System.Collections.Generic;
    using Common;
    using REX.Common.Geometry;
    using REX.ImportExport.Steel;
    using REX.Steel.Interface;

    public class GridSet
    {
        public GridSet()
        {
            // The defaults give an empty set: number and count are zero, the description is empty
            // and the list is empty but not null. Nothing here ties NumberOfGridLines to
            // GridElements.Count.
            GridSetNumber = 0;
            NumberOfGridLines = 0;
            GridSetDescription = String.Empty;
            GridElements = new List<GridElement>();
        }

        /// <summary>
        /// Packet Number: 60, Item Number: 39.02
        /// </summary>
        public int GridSetNumber { get; set; }

        /// <summary>
        /// Packet Number: 60, Item Number: 90.01
        /// </summary>
        public int NumberOfGridLines { get; set; }

        /// <summary>
        /// Packet Number: 60, Item Number: 90.02
        /// </summary>
        public string GridSetDescription { get; set; }
        

        /// <summary>
        /// Packet Number: 60, Item Number: 92.01 to 92.02
        /// </summary>
        public List<GridElement> GridElements { get; set; }
    }

    public class GridElement
    {
        public GridElement()
        {
            GridLabel = String.Empty;
            // Both points start at the origin, so a line read without coordinates can still be
            // converted without a null point.
            StartCoordiantes = new REXxyz(0, 0, 0);
            EndCoordiantes = new REXxyz(0, 0, 0);
        }
      
        /// <summary>
        /// Packet Number: 60, Item Number: 92.01
        /// </summary>
        public string GridLabel { get; set; }

        /// <summary>
        /// Packet Number: 60, Item Number: 92.02
        /// </summary>
        public REXxyz StartCoordiantes { get; set; }

        /// <summary>
        /// Packet Number: 60, Item Number: 92.02
        /// </summary>
        public REXxyz EndCoordiantes { get; set; }


        /// <summary>
        /// To the Steel grid
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        public SteelGridMember ToSteelMember(SdnfExtension extension)
        {
            // The nested StartPoint and EndPoint initializers assign x, y and z on the point
            // objects the SteelGridMember constructor already holds; they create no new points.
            // Each coordinate is converted with the DisplayToSdnf() factor from the same units
            // object.
            return new SteelGridMember(extension)
            {
                Label = this.GridLabel,
                StartPoint =
                {
                    x = extension.SdnfUnits.SdnfToInterfaceLength(StartCoordiantes.x, extension.SdnfUnits.DisplayToSdnf()),
                    y = extension.SdnfUnits.SdnfToInterfaceLength(StartCoordiantes.y, extension.SdnfUnits.DisplayToSdnf()),
                    z = extension.SdnfUnits.SdnfToInterfaceLength(StartCoordiantes.z, extension.SdnfUnits.DisplayToSdnf()),
                },
                EndPoint =
                {
                    x = extension.SdnfUnits.SdnfToInterfaceLength(EndCoordiantes.x, extension.SdnfUnits.DisplayToSdnf()),
                    y = extension.SdnfUnits.SdnfToInterfaceLength(EndCoordiantes.y, extension.SdnfUnits.DisplayToSdnf()),
                    z = extension.SdnfUnits.SdnfToInterfaceLength(EndCoordiantes.z, extension.SdnfUnits.DisplayToSdnf()),
                }
            };
        }
    }
}
