/*
 * A list entry holding an id, display text and a selection flag, plus an optional SatelliteData
 * object. Its setters assign only when the value changes and raise no change notification.
 */
namespace EvviTia
{
    public class ListItem
    {
        private int id;
        private string item;
        private bool selected;

        public int Id
        {
            get => id;
            set
            {
                if (value != id)
                    id = value;
            }
        }

        public object SatelliteData { get; set; }

        public string Item
        {
            get => item;
            set
            {
                if (value != item)
                    item = value;
            }
        }

        public bool Selected
        {
            get => selected;
            set
            {
                if (value != selected)
                    selected = value;
            }
        }

        public override string ToString()
        {
            // Any non-null SatelliteData appends a star, so Item "Foo" shows as "Foo ★".
            return SatelliteData switch { null => Item, _ => $"{Item} ★" };
        }
    }
}
