/*
 * Immutable summary of one person: id, first and last name, and employee number, all readonly and
 * set once by the constructor.
 */
using System;

namespace Mibelio.Views.Lanralin
{
    public class PersonSummary
    {
        public readonly Guid Id;
        public readonly string Firstname;
        public readonly string Lastname;
        public readonly string EmployeeNumber;

        public PersonSummary(Guid id, string firstname, string lastname, string employeeNumber)
        {
            Id = id;
            Firstname = firstname;
            Lastname = lastname;
            EmployeeNumber = employeeNumber;
        }
    }

}
