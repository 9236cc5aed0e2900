namespace EltaTor.Templates.Grid
{
    public class GridLayoutModel
    {
        public GridPageModelData PageData { get; private set; }

        /// <summary>
        /// The object holding the data to be displayed in the grid.
        /// </summary>
        public GridControl GridControl { get; private set; }


        public GridLayoutModel(GridControl gridControl, GridPageModelData data)
        {
            GridControl = gridControl;
            PageData = data;
        }
    }
}
