/*
 * Pairs a stadium's integer ID with its name.
 */
namespace ClientAuthMessageContract
{
    public class Stadium
    {
        public int StadiumID { get; set; }
        public string Name { get; set; }
    }
}
