/*
 * An empty class with only a default constructor and no state.
 */
namespace JobApplication.Business
{
    public class BusinessPlaceHolder
    {
        public BusinessPlaceHolder()
        {
        }
    }
}
