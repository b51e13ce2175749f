// Stand-in of the cloud service: options, web host and the SOAP 1.1 endpoint (BasicHttpBinding) at
// /CloudService.svc, where the app's client sends its calls.
//
//   dotnet run --project stubs/Cloud -- --user NAME:PASSWORD [--user ...] [--data FOLDER] [--urls URL]
//
// --user   a user of the cloud (repeatable); the password is everything after the first ':'
// --data   the folder holding each user's sites (default ./cloud-data)
// --urls   where to listen (default http://127.0.0.1:5080)
using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using SoapCore;
using TELVIDEX.Android.Cloud.Client.CloudServiceReference;

namespace TELVIDEX.Stubs.Cloud
{
    public static class Program
    {
        // As the app's client: a site payload travels as one byte[] of up to 64 MB.
        private const int maxMessaggio = 64 * 1024 * 1024;

        public static int Main(string[] args)
        {
            Dictionary<string, string> utenti = new Dictionary<string, string>();
            string data = "cloud-data";
            List<string> resto = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if ((args[i] == "--user" || args[i] == "--data") && i + 1 == args.Length)
                {
                    return Uso(args[i] + " needs a value");
                }
                if (args[i] == "--user")
                {
                    string v = args[++i];
                    int c = v.IndexOf(':');
                    if (c <= 0) return Uso("--user takes name:password, not " + v);
                    utenti[v.Substring(0, c)] = v.Substring(c + 1);
                }
                else if (args[i] == "--data")
                {
                    data = args[++i];
                }
                else
                {
                    resto.Add(args[i]);
                }
            }
            if (utenti.Count == 0) return Uso("no --user given");

            SitiStore store = new SitiStore(data);
            WebApplicationBuilder builder = WebApplication.CreateBuilder(resto.ToArray());
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls("http://127.0.0.1:5080");
            }
            // Quiet beside the host's screen: warnings, and the line that says where it listens.
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Logging.AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
            builder.WebHost.ConfigureKestrel(k => k.Limits.MaxRequestBodySize = maxMessaggio);
            builder.Services.AddSoapCore();
            builder.Services.AddSingleton<ICloudService>(new CloudService(utenti, store));

            WebApplication app = builder.Build();
            ((IApplicationBuilder)app).UseSoapEndpoint<ICloudService>(o =>
            {
                o.Path = "/CloudService.svc";
                o.SoapSerializer = SoapSerializer.DataContractSerializer;
                o.EncoderOptions = new[]
                {
                    new SoapEncoderOptions
                    {
                        MessageVersion = MessageVersion.Soap11,
                        WriteEncoding = new UTF8Encoding(false),
                        ReaderQuotas = XmlDictionaryReaderQuotas.Max,
                    },
                };
            });

            Console.WriteLine("cloud stand-in: users " + string.Join(", ", utenti.Keys) + "; sites in " + store.Cartella);
            app.Run();
            return 0;
        }

        private static int Uso(string errore)
        {
            Console.Error.WriteLine("cloud stand-in: " + errore);
            Console.Error.WriteLine("usage: Cloud --user NAME:PASSWORD [--user ...] [--data FOLDER] [--urls URL]");
            return 2;
        }
    }
}
