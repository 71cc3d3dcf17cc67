/*
 * Wraps one Person and has no equality of its own.
 */
namespace Mibelio.Data.CS
{
    public class Staff
    {
        public Person Person;

        public Staff(Person person)
        {
            Person = person;
        }
    }
}
