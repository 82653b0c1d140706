/*
 * An empty class with only a default constructor and no state.
 */
namespace JobApplication.Data
{
    public class DataPlaceHolder
    {
        public DataPlaceHolder()
        {
        }
    }
}
