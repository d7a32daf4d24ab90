using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using System.Xml.Serialization;
using betha_ws;
using nfsecomum;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    public class ServidorFixture : IDisposable
    {
        public ServidorBetha Servidor { get; }

        public ServidorFixture()
        {
            var livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            int porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            Servidor = new ServidorBetha(porta);
        }

        public void Dispose()
        {
            Servidor.Dispose();
        }
    }

    [CollectionDefinition("betha")]
    public class BethaCollection : ICollectionFixture<ServidorFixture>
    {
    }

    // Each test runs in a fresh folder made the current directory, with the configurador of the sample's prestador.
    [Collection("betha")]
    public abstract class ComServidor : IDisposable
    {
        public const string CNPJ = "12345678000195";
        private static int ultimoRps = 1000;
        /// <summary>
        /// Read when the test is constructed, before the constructor moves into the temporary
        /// folder.
        /// </summary>
        private readonly string pastaOriginal = Directory.GetCurrentDirectory();
        private readonly string pasta = Path.Combine(Path.GetTempPath(), "betha_" + Guid.NewGuid().ToString("N"));
        protected readonly ServidorBetha servidor;
        protected readonly IPluginSolucao plugin = new plugins.plugin_betha_rtc();

        protected ComServidor(ServidorFixture fixture)
        {
            servidor = fixture.Servidor;
            Directory.CreateDirectory(Path.Combine(pasta, "configurador"));
            // Configura writes to a relative path, so the folder must be current first. Called
            // with no lines, it writes only codigoIbge.
            Directory.SetCurrentDirectory(pasta);
            Configura();
        }

        public void Dispose()
        {
            // The folder is left before deleting it, because on Windows a folder that is a current
            // directory cannot be deleted.
            Directory.SetCurrentDirectory(pastaOriginal);
            Directory.Delete(pasta, true);
        }

        // Writes the configurador with these lines and then codigoIbge; for a repeated field the first line wins.
        protected static void Configura(params string[] linhas)
        {
            // WriteAllLines replaces the file, so a test's own Configura call discards the
            // constructor's file instead of adding to it.
            File.WriteAllLines(Path.Combine("configurador", CNPJ + ".ini"), linhas);
            File.AppendAllText(Path.Combine("configurador", CNPJ + ".ini"), "codigoIbge=4204202\n");
        }

        internal static T Amostra<T>(string arquivo)
        {
            // Read from the build output, because the current directory is now the temporary
            // folder.
            using (FileStream leitor = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "amostras", arquivo)))
                return (T)new XmlSerializer(typeof(T)).Deserialize(leitor);
        }

        // The example's RPS under a number that no other test sends.
        protected static BeltaroEnviarLoteRpsEnvio NovoRps()
        {
            var envio = Amostra<BeltaroEnviarLoteRpsEnvio>("EnviarLoteRps.xml");
            envio.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Numero = (++ultimoRps).ToString();
            return envio;
        }

        protected XmlDocument Envia(BeltaroEnviarLoteRpsEnvio envio)
        {
            string resposta = "";
            plugin.BeltaroEnviarLoteRps(envio, servidor.Url, null, ref resposta);
            return Xml(resposta);
        }

        // Sends the RPS and returns the DPS that the stand-in kept under the protocol answered.
        protected XmlDocument EnviaDps(BeltaroEnviarLoteRpsEnvio envio)
        {
            // Valor searches every depth, so Protocolo is found wherever the answer puts it.
            string protocolo = Valor(Envia(envio), "Protocolo");
            Assert.NotNull(protocolo);
            return servidor.Dps(protocolo);
        }

        protected static XmlDocument Xml(string texto)
        {
            var doc = new XmlDocument();
            doc.LoadXml(texto);
            return doc;
        }

        // Text of the element reached by the local names of caminho ("a/b/c"), below no; null when absent.
        internal static string Valor(XmlNode no, string caminho)
        {
            foreach (string nome in caminho.Split('/'))
            {
                // Each name is searched among all descendants, in document order. The node itself
                // is excluded, so for a document the first name never matches the root element.
                XmlElement pai = no is XmlDocument doc ? doc.DocumentElement : (XmlElement)no;
                XmlNodeList lista = pai.GetElementsByTagName(nome, "*");
                if (lista.Count == 0)
                    return null;
                no = lista[0];
            }
            return no.InnerText;
        }
    }
}
