// Stand-in for Betha's e-Nota DPS web service: serves its three SOAP operations on this machine
// (HttpListener on 127.0.0.1), computing every answer from the request and its state in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace betha_ws
{
    public class ServidorBetha : IDisposable
    {
        private const string SOAP_ENV = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string ENOTA = "http://www.betha.com.br/e-nota-dps";

        private class Nota
        {
            public XmlDocument Dps;
            public string IdDps, Prestador, CLocEmi, DhRecebimento, NDps, Serie, Chave;
            public int Numero;
            public bool Cancelada;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Nota> notas = new Dictionary<string, Nota>();
        private readonly Dictionary<string, int> ultimoNumero = new Dictionary<string, int>();
        private int ultimoProtocolo;

        public string Url { get; private set; }

        public ServidorBetha(int porta)
        {
            Url = "http://127.0.0.1:" + porta + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Atende) { IsBackground = true }.Start();
        }

        public XmlDocument Dps(string protocolo)
        {
            lock (notas)
                return notas.TryGetValue(protocolo, out Nota nota) ? nota.Dps : null;
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Atende()
        {
            while (listener.IsListening)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string resposta;
                using (var leitor = new StreamReader(contexto.Request.InputStream, Encoding.UTF8))
                    resposta = Responde(leitor.ReadToEnd());
                byte[] bytes = Encoding.UTF8.GetBytes(resposta);
                contexto.Response.ContentType = "text/xml; charset=utf-8";
                contexto.Response.ContentLength64 = bytes.Length;
                contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
                contexto.Response.Close();
            }
        }

        private string Responde(string soap)
        {
            string operacao = "";
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(soap);
                XmlElement pedido = PrimeiroFilho((XmlElement)doc.GetElementsByTagName("Body", SOAP_ENV)[0]);
                operacao = pedido.LocalName;
                lock (notas)
                {
                    switch (operacao)
                    {
                        case "RecepcionarDpsEnvio":
                            return RecepcionarDps(PrimeiroFilho(pedido));
                        case "ConsultarStatusDpsEnvio":
                            return ConsultarStatus(pedido);
                        case "RecepcionarEventoCancelamentoEnvio":
                            return RecepcionarCancelamento(pedido);
                    }
                }
            }
            catch (Exception erro)
            {
                return Recusa("Resposta", "E999", "Requisição inválida: " + erro.Message, "Envie um envelope SOAP válido.");
            }
            return Recusa(operacao.Replace("Envio", "Resposta"), "E999", "Operação " + operacao + " desconhecida.",
                          "Use RecepcionarDpsEnvio, ConsultarStatusDpsEnvio ou RecepcionarEventoCancelamentoEnvio.");
        }

        private string RecepcionarDps(XmlElement dps)
        {
            const string resp = "RecepcionarDpsResposta";
            XmlElement infDps = (XmlElement)dps.GetElementsByTagName("infDPS", ENOTA)[0];
            string id = infDps.GetAttribute("id").Trim();
            if (!Regex.IsMatch(id, "^DPS[0-9]{42}$"))
                return Recusa(resp, "E001", "Identificador da DPS inválido: " + id, "Informe DPS seguido de 42 dígitos.");
            foreach (Nota n in notas.Values)
            {
                if (n.IdDps == id)
                    return Recusa(resp, "E002", "DPS " + id + " já recebida.", "Informe outro número ou série de DPS.");
            }
            decimal vServ;
            if (!decimal.TryParse(Valor(infDps, "vServ"), NumberStyles.Number, CultureInfo.InvariantCulture, out vServ) || vServ <= 0)
                return Recusa(resp, "E003", "Valor do serviço (vServ) ausente ou não maior que zero.", "Informe o valor do serviço.");

            XmlElement prest = (XmlElement)infDps.GetElementsByTagName("prest", ENOTA)[0];
            string cnpj = Valor(prest, "CNPJ");
            string prestador = cnpj ?? Valor(prest, "CPF");
            int numero;
            ultimoNumero.TryGetValue(prestador, out numero);
            ultimoNumero[prestador] = ++numero;
            int protocolo = ++ultimoProtocolo;
            DateTime agora = DateTime.Now;
            string cLocEmi = Valor(infDps, "cLocEmi");

            string chave = cLocEmi.PadLeft(7, '0') + Valor(infDps, "tpAmb") + (cnpj == null ? "1" : "2")
                           + prestador.PadLeft(14, '0') + numero.ToString().PadLeft(13, '0') + agora.ToString("yyMM")
                           + protocolo.ToString().PadLeft(9, '0');
            var guardado = new XmlDocument();
            guardado.AppendChild(guardado.ImportNode(dps, true));
            notas[protocolo.ToString()] = new Nota
            {
                Dps = guardado, IdDps = id, Prestador = prestador, CLocEmi = cLocEmi,
                DhRecebimento = agora.ToString("yyyy-MM-ddTHH:mm:sszzz"), NDps = Valor(infDps, "nDPS"),
                Serie = Valor(infDps, "serie"), Numero = numero, Chave = chave + DigitoVerificador(chave)
            };
            return Resposta(resp, "protocolo", protocolo.ToString(), "dhRecebimento", notas[protocolo.ToString()].DhRecebimento);
        }

        private string ConsultarStatus(XmlElement pedido)
        {
            const string resp = "ConsultarStatusDpsEmissaoResposta";
            string protocolo = Valor(pedido, "protocolo") ?? "";
            Nota nota;
            if (!notas.TryGetValue(protocolo, out nota))
                return Recusa(resp, "E004", "Protocolo " + protocolo + " não encontrado.", "Informe o protocolo recebido no envio da DPS.");
            if (Valor(pedido, "cpfCnpjPrestador") != nota.Prestador)
                return Recusa(resp, "E005", "O protocolo não pertence ao prestador informado.", "Informe o CPF/CNPJ do prestador da DPS.");
            if (Valor(pedido, "codigoIbge") != nota.CLocEmi)
                return Recusa(resp, "E006", "Código IBGE diferente do município emissor da DPS.", "Informe o código IBGE do município emissor.");
            return Resposta(resp, "statusProcessamento", nota.Cancelada ? "CANCELADA" : "EMITIDA",
                            "dataHoraRecebimento", nota.DhRecebimento, "protocolo", protocolo, "idDps", nota.IdDps,
                            "chaveAcesso", nota.Chave, "numeroDps", nota.NDps, "serieDps", nota.Serie,
                            "numeroNotaFiscal", nota.Numero.ToString(), "linkPdf", Url + "nfse/" + nota.Chave + "/pdf");
        }

        private string RecepcionarCancelamento(XmlElement pedido)
        {
            const string resp = "RecepcionarEventoCancelamentoResposta";
            XmlElement infPedReg = (XmlElement)pedido.GetElementsByTagName("infPedReg", ENOTA)[0];
            string chave = Valor(infPedReg, "chNFSe");
            Nota nota = null;
            foreach (Nota n in notas.Values)
            {
                if (n.Chave == chave)
                    nota = n;
            }
            string versao = ((XmlElement)pedido.GetElementsByTagName("pedRegEvento", ENOTA)[0]).GetAttribute("versao");
            if (!Regex.IsMatch(versao, "^[0-9]+\\.[0-9]+$"))
                return Recusa(resp, "E010", "Versão do pedido de registro de evento inválida: " + versao, "Informe a versão do leiaute.");
            if (nota == null)
                return Recusa(resp, "E007", "NFS-e de chave " + chave + " não encontrada.", "Informe a chave de acesso da NFS-e.");
            if (nota.Cancelada)
                return Recusa(resp, "E008", "NFS-e " + nota.Numero + " já está cancelada.", "Não é preciso cancelá-la de novo.");
            if ((Valor(infPedReg, "CNPJAutor") ?? Valor(infPedReg, "CPFAutor")) != nota.Prestador)
                return Recusa(resp, "E009", "O autor do evento não é o prestador da NFS-e.", "Informe o CPF/CNPJ do prestador.");
            nota.Cancelada = true;
            return Resposta(resp, "protocolo", (++ultimoProtocolo).ToString(), "dhRecebimento", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz"));
        }

        private static string DigitoVerificador(string numero)
        {
            int soma = 0, peso = 2;
            for (int i = numero.Length - 1; i >= 0; i--)
            {
                soma += (numero[i] - '0') * peso;
                peso = peso == 9 ? 2 : peso + 1;
            }
            int resto = soma % 11;
            return (resto < 2 ? 0 : 11 - resto).ToString();
        }

        private static XmlElement PrimeiroFilho(XmlElement pai)
        {
            foreach (XmlNode filho in pai.ChildNodes)
            {
                if (filho is XmlElement)
                    return (XmlElement)filho;
            }
            return null;
        }

        private static string Valor(XmlElement pai, string nome)
        {
            XmlNodeList lista = pai.GetElementsByTagName(nome, "*");
            return lista.Count == 0 ? null : lista[0].InnerText.Trim();
        }

        private static string Recusa(string resp, string codigo, string mensagem, string correcao)
        {
            return Resposta(resp, "listaMensagens/mensagem/codigo", codigo, "listaMensagens/mensagem/mensagem", mensagem,
                            "listaMensagens/mensagem/correcao", correcao);
        }

        // campos: pares caminho/valor; o caminho pode ter grupos separados por '/'
        private static string Resposta(string resp, params string[] campos)
        {
            var doc = new XmlDocument();
            XmlElement env = doc.CreateElement("soap", "Envelope", SOAP_ENV);
            env.SetAttribute("xmlns:ns2", ENOTA);
            doc.AppendChild(env);
            XmlElement body = doc.CreateElement("soap", "Body", SOAP_ENV);
            env.AppendChild(body);
            XmlElement raiz = doc.CreateElement("ns2", resp, ENOTA);
            body.AppendChild(raiz);
            for (int i = 0; i < campos.Length; i += 2)
            {
                XmlElement pai = raiz;
                string[] partes = campos[i].Split('/');
                for (int p = 0; p < partes.Length - 1; p++)
                {
                    XmlElement grupo = pai[partes[p], ENOTA];
                    if (grupo == null)
                        grupo = (XmlElement)pai.AppendChild(doc.CreateElement("ns2", partes[p], ENOTA));
                    pai = grupo;
                }
                pai.AppendChild(doc.CreateElement("ns2", partes[partes.Length - 1], ENOTA)).InnerText = campos[i + 1] ?? "";
            }
            return doc.OuterXml;
        }
    }
}
