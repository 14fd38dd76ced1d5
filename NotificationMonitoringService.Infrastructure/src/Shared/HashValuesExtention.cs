using System;
using System.Security.Cryptography;
using System.Text;

namespace NotificationMonitoringService.Infrastructure.Shared
{
    public static class HashValuesExtention
    {
        /// <summary>
        /// The SHA-512 of the UTF-8 text, as lower-case hex.
        /// </summary>
        public static string CreateSHA512(string value) =>
            Convert.ToHexStringLower(SHA512.HashData(Encoding.UTF8.GetBytes(value)));
    }
}
