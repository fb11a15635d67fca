/*
 * An empty class with only a parameterless constructor; it holds no data and derives from nothing.
 */
namespace TalriBex.Database.Models
{
    public class BaseConvertidaDb
    {
        public BaseConvertidaDb()
        {
        }
    }
}
