namespace Mibelio.Data.DTO
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Mibelio.Data.CS;
    using Kle.Xsd.V1;

    using InstitutionType = Mibelio.Data.CS.InstitutionType;

    /// <summary>
    /// Data transfer object mapper from Mibelio.Data.CS.Institution to Kle.Xsd
    /// </summary>
    public static class InstitutionDTOExtensions
    {
        /// <summary>
        /// ItemsElementName and Items are parallel arrays: entry i of the first names the schema
        /// element for entry i of the second. For example, customer C1 and contract K9 give two
        /// items tagged CustomerIdentity and Contract, while a whitespace contract gives one Domain
        /// item taken from Type.
        /// </summary>
        public static Kle.Xsd.V1.InstitutionType ToDTO(this Institution self)
        {
            // Customer and contract identity are sent only as a pair; if either is blank the domain
            // is sent instead.
            return new Kle.Xsd.V1.InstitutionType
            {
                institutionID = self.InstitutionID,
                InsuranceID = self.InsuranceID,
                InsuranceCompanyName = self.InsuranceCompanyName,
                ItemsElementName = (!string.IsNullOrWhiteSpace(self.CustomerIdentity) && !string.IsNullOrWhiteSpace(self.ContractIdentity))
                    ? new[] { ItemsChoiceType.CustomerIdentity, ItemsChoiceType.Contract }
                    : new[] { ItemsChoiceType.Domain },
                Items = (!string.IsNullOrWhiteSpace(self.CustomerIdentity) && !string.IsNullOrWhiteSpace(self.ContractIdentity))
                    ? new object[] { self.CustomerIdentity, self.ContractIdentity }
                    : new object[] { self.Type.ToDomainDTO() }
            };
        }

        /// <summary>
        /// Unlike ToDTO, both identities are copied as they are, blank or not, and no domain is
        /// sent.
        /// </summary>
        public static InstitutionIllnessType ToIllnessDTO(this Institution self)
        {
            return new InstitutionIllnessType
            {
                institutionID = self.InstitutionID,
                InsuranceID = self.InsuranceID,
                InsuranceCompanyName = self.InsuranceCompanyName,
                CustomerIdentity = self.CustomerIdentity,
                ContractIdentity = self.ContractIdentity
            };
        }

        public static InstitutionIdentificationType ToIdentificationDTO(this Institution self)
        {
            return new InstitutionIdentificationType
                {
                    InsuranceID = self.InsuranceID,
                    ContractIdentity = self.ContractIdentity,
                    CustomerIdentity = self.CustomerIdentity,
                    Domain = self.Type.ToDomainDTO()
                };
        }

        public static DomainType ToDomainDTO(this InstitutionType self)
        {
            switch (self)
            {
                case InstitutionType.KTG_AMC:
                    return DomainType.KTGAMC;

                case InstitutionType.KU_AC:
                    return DomainType.KUAC;

                case InstitutionType.UVG_LAA:
                    return DomainType.UVGLAA;

                case InstitutionType.UVGZ_LAAC:
                    return DomainType.UVGZLAAC;

                default:
                    throw new Exception($"InstitutionType {self} can't be mapped to DomainType");
            }
        }

        public static InstitutionType FromDomainDTO(this DomainType self)
        {
            switch (self)
            {
                case DomainType.KTGAMC:
                    return InstitutionType.KTG_AMC;

                case DomainType.KUAC:
                    return InstitutionType.KU_AC;

                case DomainType.UVGLAA:
                    return InstitutionType.UVG_LAA;

                case DomainType.UVGZLAAC:
                    return InstitutionType.UVGZ_LAAC;

                default:
                    throw new Exception($"DomainType {self} can't be mapped to InstitutionType");
            }
        }

        /// <summary>
        /// Returns the hyphenated text label of a domain; for example, UVGZLAAC gives "UVGZ-LAAC".
        /// Unmapped values throw.
        /// </summary>
        public static string FromDTO(this DomainType self)
        {
            switch (self)
            {
                case DomainType.KTGAMC:
                    return "KTG-AMC";

                case DomainType.KUAC:
                    return "KU-AC";

                case DomainType.UVGLAA:
                    return "UVG-LAA";

                case DomainType.UVGZLAAC:
                    return "UVGZ-LAAC";

                default:
                    throw new Exception($"DomainType {self} can't be mapped to InstitutionType");
            }
        }

        public static AddresseeType ToAddresseeDTO(this IEnumerable<Institution> self)
        {
            var result = new AddresseeType();

            // Each institution overwrites the slot of its type, so with two of the same type only
            // the last one's control is kept. Types outside the four cases leave the result
            // unchanged.
            foreach (var institution in self)
            {
                // Each slot holds a one-element array that refers to the institution by ID and
                // marks it for processing by the distributor.
                var controls = new[]
                    {
                        new ControlsType
                            {
                                institutionIDRef = institution.InstitutionID,
                                ProcessByDistributor = true
                            }
                    };
                switch (institution.Type)
                {
                    case InstitutionType.KTG_AMC:
                        result.KTGAMC = controls;
                        break;
                    case InstitutionType.UVG_LAA:
                        result.UVGLAA = controls;
                        break;
                    case InstitutionType.UVGZ_LAAC:
                        result.UVGZLAAC = controls;
                        break;
                    case InstitutionType.KU_AC:
                        result.KUAC = controls;
                        break;
                }
            }

            return result;
        }

        public static CustomerIdentificationType ToCustomerDTO(this IEnumerable<Institution> self)
        {
            // Only the three non-illness types get buckets. KTG_AMC institutions go to the
            // separate illness list because they need the illness shape. A type with no bucket
            // makes the indexer throw KeyNotFoundException.
            var buckets = new Dictionary<InstitutionType, List<Kle.Xsd.V1.InstitutionType>>();
            buckets[InstitutionType.UVG_LAA] = new List<Kle.Xsd.V1.InstitutionType>();
            buckets[InstitutionType.UVGZ_LAAC] = new List<Kle.Xsd.V1.InstitutionType>();
            buckets[InstitutionType.KU_AC] = new List<Kle.Xsd.V1.InstitutionType>();

            var illnessList = new List<InstitutionIllnessType>();

            foreach (var institution in self)
            {
                if (institution.Type == InstitutionType.KTG_AMC)
                {
                    illnessList.Add(institution.ToIllnessDTO());
                    continue;
                }

                // Order within each bucket follows the input order.
                buckets[institution.Type].Add(institution.ToDTO());
            }

            // A bucket with no institutions gives an empty array rather than null.
            return new CustomerIdentificationType
            {
                UVGLAA = buckets[InstitutionType.UVG_LAA].ToArray(),
                UVGZLAAC = buckets[InstitutionType.UVGZ_LAAC].ToArray(),
                KUAC = buckets[InstitutionType.KU_AC].ToArray(),
                KTGAMC = illnessList.ToArray()
            };
        }
    }
}
