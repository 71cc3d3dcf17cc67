/*
 * Builds the request context header for outgoing requests, pairing a fixed user-agent description
 * with the caller's company name, transmission date, identifiers and language.
 */
using System;

using Mibelio.Base;
using Mibelio.Data.CS;

using Kle.Xsd.V1;

namespace Mibelio.Data.DTO
{
    public static class ContextDTOExtensions
    {
        /// <summary>
        /// One static instance is assigned as UserAgent to every context built here, so a change to
        /// it is seen by all of them.
        /// </summary>
        private static readonly UserAgentType Agent = new UserAgentType { Producer = "ERP-Hersteller", Name = "Transmitter", Version = "1.0.0", StandardVersion = 1.0m, Certificate = "1111.2020" };

        public static RequestContextType ToContextDTO(CompanyName companyName, DateTime transmissionDate, String monitoringId, String requestId, LanguageCodeType languageCode)
        {
            return new RequestContextType
            {
                UserAgent = Agent,
                CompanyName = companyName != null ? companyName.ToDTO() : null,

                TransmissionDate = transmissionDate,
                MonitoringID = monitoringId,
                RequestID = requestId,

                LanguageCode = languageCode
            };
        }
    }
}
