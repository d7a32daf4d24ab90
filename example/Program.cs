// Plays the host's part: reads a request file into the matching Beltaro...Envio, calls the plug-in
// through IPluginSolucao with the URL given and no certificate, and prints its answer.
using System;
using System.IO;
using System.Xml.Serialization;
using nfsecomum;

namespace example
{
    /// <summary>
    /// Each command-line run makes exactly one plug-in call, picked by the first argument, and the
    /// exit code is 0 only when a known operation ran.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Versao and RetornaURLs need no file, so they may stand alone. Any other single
            // argument, or no argument at all, prints the usage and returns 1.
            if (args.Length == 0 || (args.Length == 1 && args[0] != "Versao" && args[0] != "RetornaURLs"))
            {
                Console.WriteLine("uso: dotnet run -- OPERACAO [ARQUIVO] [URL]");
                return 1;
            }
            // The concrete plug-in is built here, but it is used only through IPluginSolucao.
            IPluginSolucao plugin = new plugins.plugin_betha_rtc();
            // Without a third argument the URL is empty and is passed on unchanged.
            string url = args.Length > 2 ? args[2] : "";
            string resposta = "";
            string homologacao = "";
            switch (args[0])
            {
                case "Versao":
                    plugin.Versao(ref resposta);
                    break;
                case "RetornaURLs":
                    plugin.RetornaURLs(ref resposta, ref homologacao);
                    // RetornaURLs fills two separate ref strings, so they are joined here into one
                    // labelled line each for printing.
                    resposta = "producao: " + resposta + Environment.NewLine + "homologacao: " + homologacao;
                    break;
                case "EnviarLoteRps":
                    // Each request operation deserializes args[1] into the type its method takes
                    // and passes null as the certificate.
                    plugin.BeltaroEnviarLoteRps(Le<BeltaroEnviarLoteRpsEnvio>(args[1]), url, null, ref resposta);
                    break;
                case "EnviarLoteRpsSincrono":
                    // 1 and 0 go to the tentativas and intervalo parameters of the synchronous
                    // send.
                    plugin.BeltaroEnviarLoteRpsSincrono(Le<BeltaroEnviarLoteRpsEnvio>(args[1]), url, null, 1, 0, ref resposta);
                    break;
                case "ConsultarLoteRps":
                    plugin.BeltaroConsultarLoteRps(Le<BeltaroConsultarLoteRpsEnvio>(args[1]), url, null, ref resposta);
                    break;
                case "ConsultarNfseRps":
                    plugin.BeltaroConsultarNfseRps(Le<BeltaroConsultarNfseRpsEnvio>(args[1]), url, null, ref resposta);
                    break;
                case "ConsultarNfse":
                    plugin.BeltaroConsultarNfse(Le<BeltaroConsultarNfseEnvio>(args[1]), url, null, ref resposta);
                    break;
                case "CancelarNfse":
                    plugin.BeltaroCancelarNfse(Le<BeltaroCancelarNfseEnvio>(args[1]), url, null, ref resposta);
                    break;
                // An unknown operation returns 1 before anything in resposta is printed.
                default:
                    Console.WriteLine("operação desconhecida: " + args[0]);
                    return 1;
            }
            // Whatever the plug-in left in resposta is printed, even if it is empty.
            Console.WriteLine(resposta);
            return 0;
        }

        /// <summary>
        /// Le opens the file and deserializes it. A missing file, or XML that does not match T,
        /// throws out of Main.
        /// </summary>
        private static T Le<T>(string arquivo)
        {
            using (FileStream leitor = File.OpenRead(arquivo))
                return (T)new XmlSerializer(typeof(T)).Deserialize(leitor);
        }
    }
}
