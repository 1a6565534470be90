/*
 * Entry point: it builds a console logger factory and hands the command-line arguments to
 * Transform.Compose. When that returns false, it waits for a key press before the factory is
 * disposed and the process exits.
 */
using System;
using BelteRia.Domain;
using BelteRia.Model.Host;
using BelteRia.Domain.Interfaces;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace BelteRia.Model
{
    public class Program
    {
        public static void Main(string[] args)
        {
            using (var loggerFactory = LoggerFactory.Create(builder => builder.AddConsole()))
            {
                if (!Transform.Compose(loggerFactory, args))
                {
                    Console.ReadKey();
                }
            }
        }
    }
}
