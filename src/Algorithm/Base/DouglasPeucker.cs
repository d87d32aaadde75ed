/*
 * Declares an empty class whose parameterless constructor does no work.
 */
namespace JALVETEC.Core.Algorithm.Base
{
    public class DouglasPeucker
    {
        public DouglasPeucker()
        {

        }
    }
}
