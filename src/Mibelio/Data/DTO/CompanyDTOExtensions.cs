namespace Mibelio.Data.DTO
{
    using System.Collections.Generic;
    using System.Linq;

    using Mibelio.Base;
    using Mibelio.Data.CS;

    using Kle.Xsd.V1;

    /// <summary>
    /// Data transfer object mapper from Mibelio.Data.CS.Company to Kle.Xsd
    /// </summary>
    public static class CompanyDTOExtensions
    {
        /// <summary>
        /// Converts to DTO.
        /// </summary>
        /// <returns>The DTO.</returns>
        /// <param name="self">Self.</param>
        public static CompanyDescriptionType ToDTO(this Company self, IEnumerable<Workplace> workplaces)
        {
            // Address, Owner and Name are mapped without null checks, unlike in the delegate
            // mapper. Workplaces passes through Ensure before Select.
            return new CompanyDescriptionType
            {
                Address = self.Address.ToDTO(),
                Delegate = self.CompanyDelegate.ToDTO(),
                Name = self.Name.ToDTO(),
                Owner = self.Owner.ToDTO(),
                UIDBFS = self.ToUIDBFSUnknownDTO(),
                Workplace = workplaces
                    .Ensure()
                    .Select(workplace => workplace.ToDTO()).ToArray()
            };
        }

        /// <summary>
        /// Converts to uid DTO.
        /// </summary>
        /// <returns>The uid DTO.</returns>
        /// <param name="self">Self.</param>
        public static CompanyUIDType ToUidDTO(this Company self)
        {
            // The delegate UID is copied as is, while the company UID goes through the
            // empty-element rule below.
            return new CompanyUIDType
            {
                DelegateUIDBFS = self.CompanyDelegate.UID_BFS,
                UIDBFS = self.ToUIDBFSUnknownDTO()
            };
        }

        /// <summary>
        /// Converts to UIDBFSUnknown DTO.
        /// </summary>
        /// <returns>The UIDBFSUnknown DTO.</returns>
        /// <param name="self">Self.</param>
        private static UIDBFSUnknownType ToUIDBFSUnknownDTO(this Company self)
        {
            // The schema item is a choice: either the UID string or an empty element marking it as
            // unknown.
            UIDBFSUnknownType result = new UIDBFSUnknownType();

            // If self.UID_BFS does not contain any character, such as whitespaces, then represent it as an empty element.
            result.Item = string.IsNullOrWhiteSpace(self.UID_BFS) ? (object)new EmptyType() : self.UID_BFS;

            // A UID of only whitespace is never sent as text; it becomes the empty element.
            return result;
        }
    }
}
