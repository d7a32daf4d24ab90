/*
 * Converts RPS batch, status query and cancellation requests from the program's own models into
 * SOAP calls to a DPS web service, and turns the replies back into the response XML the callers
 * expect. Each Beltaro* entry point builds its request in one of two ways: it serializes a typed
 * TCDPS produced by ConverteEnviarLoteRpsEnvio_DPS, or it builds the XML by hand with XmlDocument.
 * The request is then wrapped by CriaSoapEnvelope, posted through Transmite, and the answer is
 * reshaped by CriaSoapResposta or CriaRespErro. State between calls lives in small text files.
 * Sending writes the protocol under controle, the status query writes the access key there, and
 * cancelling reads that key back, so the files support the order send, then query, then cancel.
 * The lotes folder likewise keeps each DPS id, keyed by RPS number, series and type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using nfse_betha_DPS_v1_00;
using nfsecomum;
using nfsetipos;
using Funcoes;
using System.Net;
using System.Security.Cryptography;
using Modelo;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Reflection;
using TSUF = nfse_betha_NFSe_v1_00.TSUF;
using TCNFSe = nfse_betha_NFSe_v1_00.TCNFSe;

namespace plugins
{
    public class plugin_betha_rtc : IPluginSolucao
    {
        /// <summary>
        /// Version tag returned by Versao and written into every log header through
        /// VersaoFormatada.
        /// </summary>
        private const string VERSAONOVA = "2";
        /// <summary>
        /// Namespace bound to the soapenv prefix on the Envelope, Header and Body elements created
        /// in CriaBodyEnv.
        /// </summary>
        private const string SOAP_ENV = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// Hands the version back through the ref parameter, so the host reads it from the argument
        /// rather than from a return value.
        /// </summary>
        public void Versao(ref string versao)
        {
            versao = VERSAONOVA;
        }

        /// <summary>
        /// Joins the version constant with the last write time of the executing assembly's file,
        /// giving text shaped like "v2 dd/MM/yyyy". The date therefore follows the file on disk,
        /// not anything stored inside the assembly.
        /// </summary>
        public static string VersaoFormatada()
        {
            DateTime dataCompilacao = File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location);
            string versaoFormatada = string.Format("v{0} {1}", VERSAONOVA, dataCompilacao.ToString("dd/MM/yyyy"));

            return versaoFormatada;
        }

        /// <summary>
        /// Both environments receive the same endpoint. The production or homologation choice
        /// reaches the service only through the tpAmb or ambiente value placed in each request
        /// body.
        /// </summary>
        public void RetornaURLs(ref string producao, ref string homologacao)
        {
            producao = "https://nota-eletronica.betha.cloud/dps/ws";
            homologacao = "https://nota-eletronica.betha.cloud/dps/ws";
        }

        #region COMUNS  ESTENDIDO

        /// <summary>
        /// Matches the RemoteCertificateValidationCallback signature. It logs the server
        /// certificate's name and returns true only when the TLS stack reported no policy errors at
        /// all.
        /// </summary>
        static bool ValidaCertificado(
                            object sender,
                            X509Certificate certificate,
                            X509Chain chain,
                            SslPolicyErrors sslPolicyErrors)
        {
            Log.WriteLine("Validando certificado: " + certificate.GetName());
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Builds soapenv:Envelope on an empty document, declares the e and xd prefixes on it, adds
        /// an empty Header and returns Body for the caller to fill. The document must not already
        /// have a root element, because a second element appended at document level throws.
        /// </summary>
        public static XmlElement CriaBodyEnv(XmlDocument doc)
        {
            XmlElement env = doc.CreateElement("soapenv", "Envelope", SOAP_ENV);
            // Declaring xmlns:e on the root is what lets the e:-prefixed request elements resolve
            // once CriaSoapEnvelope strips their placeholder namespace declaration.
            env.SetAttribute("xmlns:e", "http://www.betha.com.br/e-nota-dps");
            env.SetAttribute("xmlns:xd", "http://www.w3.org/2000/09/xmldsig#");
            doc.AppendChild(env);

            XmlElement elemHeader = doc.CreateElement("soapenv", "Header", SOAP_ENV);
            env.AppendChild(elemHeader);

            XmlElement elemBody = doc.CreateElement("soapenv", "Body", SOAP_ENV);
            env.AppendChild(elemBody);
            return elemBody;
        }

        //remove prefixo do nome das tags
        //http://stackoverflow.com/questions/3313707/parsing-element-values-from-xmlelement
        public static void CopiaNodes(XmlElement tagXml, XmlElement customElement)
        {
            // Recursively rebuilds every child of tagXml under customElement with the e prefix and
            // the placeholder namespace "remover". The whole copied tree then shares one namespace
            // declaration, which CriaSoapEnvelope deletes as text afterwards.
            XmlDocument doc = customElement.OwnerDocument;
            foreach (XmlNode childNode in tagXml.ChildNodes)
            {
                string namespaceRemover = "remover";
                // The copy uses the same prefix and namespace as its parent, so XmlDocument writes
                // no new xmlns:e on it; only the topmost copied element carries the declaration.
                XmlElement copie = doc.CreateElement("e", childNode.Name, namespaceRemover);

                // An element that has element children is copied by recursion. Anything else keeps
                // only its InnerText, so a leaf's comments or processing instructions are not
                // carried over as nodes.
                if (childNode.ChildNodes.Cast<XmlNode>().Any(n => n.NodeType == XmlNodeType.Element))
                    CopiaNodes((XmlElement)childNode, copie);
                else
                    copie.InnerText = childNode.InnerText;

                //http://stackoverflow.com/questions/3306041/copy-all-attributes-from-an-xmlelement-to-another-in-c-sharp
                if (childNode.Attributes != null)
                {
                    // Attributes are copied by qualified name as plain strings, including any
                    // xmlns declarations the source element carried.
                    foreach (XmlAttribute attr in childNode.Attributes)
                        copie.SetAttribute(attr.Name, attr.Value);
                }

                customElement.AppendChild(copie);
            }
        }

        /// <summary>
        /// Copies a hand-built request element into a fresh envelope Body under the e prefix and
        /// returns the text. For a request named ConsultarStatusDpsEnvio the output holds
        /// &lt;e:ConsultarStatusDpsEnvio xmlns:e="remover"&gt; before the Replace. After the
        /// Replace it holds plain &lt;e:ConsultarStatusDpsEnvio&gt;, which binds to the xmlns:e
        /// declared on Envelope.
        /// </summary>
        public static string CriaSoapEnvelope(XmlElement tagXml)
        {
            XmlDocument doc = new System.Xml.XmlDocument();
            XmlElement elemBody = CriaBodyEnv(doc);

            string namespaceRemover = "remover";
            XmlElement element = doc.CreateElement("e", tagXml.Name, namespaceRemover);
            CopiaNodes(tagXml, element);

            elemBody.AppendChild(element);

            // The Replace works on text, so it must match exactly the attribute form XmlDocument
            // writes: one leading space and double quotes.
            string returnXML = doc.OuterXml.Replace(" xmlns:e=\"" + namespaceRemover + "\"", "");
            return returnXML;
        }

        /// <summary>
        /// Same wrapping, but the body content arrives as an XML string and is parsed into the
        /// request element through InnerXml. The string must be well-formed element content without
        /// an XML declaration, which is why BeltaroEnviarLoteRps strips the declaration first.
        /// </summary>
        public static string CriaSoapEnvelope(string request, string xmlEnv)
        {
            XmlDocument doc = new System.Xml.XmlDocument();
            XmlElement elemBody = CriaBodyEnv(doc);

            string namespaceRemover = "remover";
            XmlElement element = doc.CreateElement("e", request, namespaceRemover);
            element.InnerXml = xmlEnv;

            elemBody.AppendChild(element);

            string returnXML = doc.OuterXml.Replace(" xmlns:e=\"" + namespaceRemover + "\"", "");
            return returnXML;
        }

        /// <summary>
        /// Creates the response root with no namespace of its own. The xmlns, xmlns:xsi and
        /// xmlns:xsd attributes are only text at this point. They become real declarations when
        /// FormatXmlDocument reparses the serialized document, and from then on unprefixed children
        /// fall into the default namespace set here.
        /// </summary>
        public static XmlElement CriaRespElem(XmlDocument doc, string tipoResp)
        {
            var resposta = doc.CreateElement(tipoResp);
            resposta.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            resposta.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            resposta.SetAttribute("xmlns", "http://www.abrasf.org.br/nfse.xsd");
            return resposta;
        }

        /// <summary>
        /// http://stackoverflow.com/questions/203528/how-do-i-get-xmldocument-to-insert-a-new-line-upon-doc-save
        /// http://www.csharp-examples.net/xmldocument-output-indentation/
        /// Neste método utilizei o alternativo nº1 por ser o mais simples.
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static string FormatXmlDocument(XmlDocument doc)
        {
            // Writes the document indented into memory, reads it back as text and reloads it into
            // the same XmlDocument with whitespace preserved. The caller's document is therefore
            // replaced rather than copied, and the returned OuterXml keeps the indentation.
            MemoryStream stream = new System.IO.MemoryStream();
            XmlTextWriter writer = new System.Xml.XmlTextWriter(stream, Encoding.UTF8);
            writer.Formatting = System.Xml.Formatting.Indented;

            // Write doc to XmlTextWriter
            doc.WriteContentTo(writer);
            // Flush is needed before reading back; without it, part of the output can still sit in
            // the writer's buffer and the text read below would be cut short.
            writer.Flush();

            // Move stream back to beginning
            StreamReader sr = new System.IO.StreamReader(stream);
            // Writing leaves the stream position at the end of the data, so it is rewound before
            // ReadToEnd.
            sr.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
            
            // Read the entire thing from beginning to end
            string FormattedXML = sr.ReadToEnd();

            stream.Close();
            sr.Close();
            writer.Close();

            // http://forums.asp.net/t/853218.aspx?XmlDocument+being+mangled+on+save
            // alternativa - muda o xmldocument inteiro para manter a formatação do texto
            doc.PreserveWhitespace = true;
            // Reloading through InnerXml reparses the text, which turns the namespace attributes
            // added by CriaRespElem into real declarations. PreserveWhitespace is set first;
            // otherwise the indentation would be dropped on load.
            doc.InnerXml = FormattedXML;

            return doc.OuterXml;
        }

        /// <summary>
        /// Creates an unattached element with no namespace. Assigning InnerText escapes markup
        /// characters, so a value "a&lt;b" is stored as text and not parsed; the caller appends the
        /// element.
        /// </summary>
        public static XmlElement CriaChildElement(string nome, string valor, XmlDocument doc)
        {
            var node = doc.CreateElement(nome);
            node.InnerText = valor;
            return node;
        }

        /// <summary>
        /// Builds a flat response with one child per dictionary entry, named by the key and holding
        /// the value as text, in the order the dictionary enumerates. BeltaroEnviarLoteRps passes
        /// NumeroLote, DataRecebimento and Protocolo this way.
        /// </summary>
        public static string CriaSoapResposta(string tipoResp, Dictionary<string, string> campos)
        {
            var doc = new System.Xml.XmlDocument();
            XmlElement elemList = CriaRespElem(doc, tipoResp);

            foreach (var campo in campos)
                elemList.AppendChild(CriaChildElement(campo.Key, campo.Value, doc));

            doc.AppendChild(elemList);
            return FormatXmlDocument(doc);
        }

        /// <summary>
        /// Rebuilds an element tree with every element recreated by its local name in no namespace,
        /// so "ns2:protocolo" becomes "protocolo". Attributes are imported as clones. Text and
        /// other non-element nodes are returned as they are.
        /// </summary>
        public static XmlNode RemovePrefix(XmlNode node)
        {
            if (node is XmlElement)
            {
                XmlElement element = (XmlElement)node;
                XmlElement newElement = element.OwnerDocument.CreateElement(element.LocalName);
                foreach (XmlAttribute attribute in element.Attributes)
                {
                    newElement
                        .SetAttributeNode(node.OwnerDocument.ImportNode(attribute, true) as XmlAttribute);
                }
                foreach (XmlNode childNode in element.ChildNodes)
                {
                    newElement.AppendChild(RemovePrefix(childNode));
                }
                return newElement;
            }
            return node;
        }

        //cria resposta tag com mensagens retorno
        public static string CriaSoapResposta(string tipoResp, XmlNode retornos, XmlNode nodoIni = null)
        {
            // Wraps server output in a tipoResp root. When retornos contains a message list, each
            // message is rebuilt as MensagemRetorno under ListaMensagemRetorno; otherwise retornos
            // is imported whole. When nodoIni is given, it goes before that content in both
            // branches.
            var msgDoc = new System.Xml.XmlDocument();
            XmlElement elemList = CriaRespElem(msgDoc, tipoResp);

            msgDoc.AppendChild(elemList);

            // The test is a substring search on the lower-cased markup, so any node whose markup
            // merely contains that word also takes this branch.
            if (retornos.OuterXml.ToLower().Contains("listamensagens"))
            {
                if (nodoIni != null)
                {
                    XmlNode imported = msgDoc.ImportNode(nodoIni, true);
                    elemList.AppendChild(imported);
                }

                XmlElement element = msgDoc.CreateElement("ListaMensagemRetorno");
                elemList.AppendChild(element);

                //https://strategycast.wordpress.com/2012/11/20/how-to-ignore-namespaces-xmlnodereader-deserialize-xsd-c/
                //remover prefixo devido erro de desserialização
                retornos = RemovePrefix(retornos);

                // Prefixes are stripped just above because XmlSerializer matches names by
                // namespace. After RemovePrefix every element is in no namespace, and the list is
                // read into Resposta.Erro.ListaMensagens.
                Resposta.Erro.ListaMensagens listaMensagens = DeserializeFromXmlNode<Resposta.Erro.ListaMensagens>(retornos);
                // With no items in the list, the output carries an empty ListaMensagemRetorno.
                foreach (Resposta.Erro.DadosMensagem child in listaMensagens.Mensagem)
                {
                    var filho = msgDoc.CreateElement("MensagemRetorno");

                    // Codigo and Correcao are written only when they hold non-blank text, while
                    // Mensagem is always written. A message without a code therefore still appears
                    // with its text.
                    if (!String.IsNullOrWhiteSpace(child.Codigo))
                        filho.AppendChild(CriaChildElement("Codigo", child.Codigo, msgDoc));

                    filho.AppendChild(CriaChildElement("Mensagem", child.Mensagem, msgDoc));

                    if (!String.IsNullOrWhiteSpace(child.Correcao))
                        filho.AppendChild(CriaChildElement("Correcao", child.Correcao, msgDoc));
                    element.AppendChild(filho);
                }
            }
            else
            {
                // ImportNode with deep set copies retornos into msgDoc and leaves the source
                // document untouched.
                XmlNode imported = msgDoc.ImportNode(retornos, true);
                if (nodoIni != null)
                {
                    XmlNode imported2 = msgDoc.ImportNode(nodoIni, true);
                    elemList.AppendChild(imported2);
                }
                elemList.AppendChild(imported);
            }
            return FormatXmlDocument(msgDoc);
        }

        public static T DeserializeFromXmlNode<T>(XmlNode element) where T : class
        {
            //http://stackoverflow.com/questions/322705/xml-deserialization-of-a-subclass-using-c-sharp
            //https://strategycast.wordpress.com/2012/11/20/how-to-ignore-namespaces-xmlnodereader-deserialize-xsd-c/
            if (element == null) return default(T);
            // Returns null for a null node. Otherwise an XmlNodeReader feeds the node to a new
            // XmlSerializer for T, which throws InvalidOperationException when the root name does
            // not match what T expects.
            var deserializer = new XmlSerializer(typeof(T));
            using (var xmlNodeReader = new XmlNodeReader(element))
                return (T)deserializer.Deserialize(xmlNodeReader);
        }

        /// <summary>
        /// Produces a one-message error reply by building a lower-case listaMensagens/mensagem
        /// block and passing it to CriaSoapResposta. That method detects the name and converts the
        /// block into MensagemRetorno with Codigo, Mensagem and Correcao; sit, when given, becomes
        /// the leading node.
        /// </summary>
        public static string CriaRespErro(string tipoResp, string codigo, string mensagem, string correcao, XmlNode sit = null)
        {
            var msgDoc = new System.Xml.XmlDocument();
            XmlElement elemList = msgDoc.CreateElement("listaMensagens");
            XmlElement elemMsg = msgDoc.CreateElement("mensagem");
            elemMsg.AppendChild(CriaChildElement("codigo", codigo, msgDoc));
            elemMsg.AppendChild(CriaChildElement("mensagem", mensagem, msgDoc));
            elemMsg.AppendChild(CriaChildElement("correcao", correcao, msgDoc));
            elemList.AppendChild(elemMsg);
            return CriaSoapResposta(tipoResp, elemList, sit);
        }

        /// <summary>
        /// Sends the batch as one DPS. It converts the input, serializes it, strips the XML
        /// declaration, wraps it as RecepcionarDpsEnvio and posts it with operation RecepcionarDps.
        /// A reply without listaMensagens becomes EnviarLoteRpsResposta and its protocol is saved
        /// under controle; a reply with messages is converted by CriaSoapResposta. Exceptions from
        /// Transmite or LoadXml are not caught here.
        /// </summary>
        public void BeltaroEnviarLoteRps(BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_betha_rtc BeltaroEnviarLoteRps " + VersaoFormatada());

            var dps = ConverteEnviarLoteRpsEnvio_DPS(envio, envio.EnviarLoteRpsEnvio);

            // 512000 is only the initial capacity; the MemoryStream grows if the serialized DPS is
            // larger.
            Stream str = new MemoryStream(512000);
            XmlSerializer serializer = new XmlSerializer(typeof(TCDPS));
            serializer.Serialize(str, dps);
            str.Seek(0, SeekOrigin.Begin);
            var data = new byte[str.Length];
            // A single Read call for the whole length is enough, because a MemoryStream returns
            // all requested bytes at once.
            str.Read(data, 0, (int)(str.Length));
            string xmlString = System.Text.Encoding.UTF8.GetString(data);

            // Removes the <?xml ...?> declaration written by the serializer, because the InnerXml
            // assignment in CriaSoapEnvelope cannot take a declaration inside element content.
            xmlString = Regex.Replace(xmlString, @"<\?xml[^>]*\?>", "");
            xmlString = CriaSoapEnvelope("RecepcionarDpsEnvio", xmlString);

            Log.WriteLine("ENVIO convertido\r\n" + xmlString);

            resposta = Transmite(url, certificado, "RecepcionarDps", xmlString);

            Log.WriteLine("RESPOSTA TRANSMITE \n" + resposta);

            XmlDocument xmlResp = new XmlDocument();
            // With no resolver set, LoadXml does not fetch external DTDs or entities that the
            // reply might reference.
            xmlResp.XmlResolver = null;
            xmlResp.LoadXml(resposta);

            //trata caso tenha retornado mensagens
            XmlNodeList listaMensagens = xmlResp.GetElementsByTagName("listaMensagens", "*");

            // The "*" namespace argument matches listaMensagens in any namespace, so prefixed
            // replies are found too. The count alone decides between the success branch and the
            // error branch.
            if (listaMensagens == null || listaMensagens.Count.Equals(0))
            {
                try
                {
                    // If extracting protocolo or dhRecebimento throws, the catch only logs and
                    // resposta keeps the raw server reply. A failure later, while writing the
                    // control file, leaves the converted reply in place.
                    XmlNodeList mensagem = xmlResp.GetElementsByTagName("RecepcionarDpsResposta", "*");
                    // RemovePrefix lets the indexer find protocolo and dhRecebimento by plain
                    // name. The indexer returns null for a missing child, and reading InnerText on
                    // that null throws into the catch.
                    var mensagemSemPrefixo = RemovePrefix(mensagem[0]);
                    string protocolo = mensagemSemPrefixo["protocolo"].InnerText;
                    // NumeroLote is echoed from the request, while DataRecebimento and Protocolo
                    // come from the reply.
                    var dados = new Dictionary<string, string>{
                        {"NumeroLote",     envio.EnviarLoteRpsEnvio.LoteRps.NumeroLote},
                        {"DataRecebimento", mensagemSemPrefixo["dhRecebimento"].InnerText},
                        {"Protocolo",       protocolo}};
                    resposta = CriaSoapResposta("EnviarLoteRpsResposta", dados);

                    //grava registro no controle para consulta manual posterior em caso de falha na consulta lote
                    if (!Directory.Exists("controle"))
                        Directory.CreateDirectory("controle");
                    // The control file name is <lot CNPJ>.<nDPS>.<serie> with trailing spaces
                    // trimmed, for example <cnpj>.15.1. BeltaroConsultarNfseRps rebuilds the same
                    // name from the query's number and series to read the protocol back.
                    string numeroNota = dps.infDPS.nDPS;
                    string serie = dps.infDPS.serie;
                    // CaminhoNaPasta throws UnauthorizedAccessException if the combined name would
                    // resolve outside controle. Here that exception lands in the catch above and
                    // is only logged.
                    string arquivo = CaminhoNaPasta("controle", envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item + "." + numeroNota.TrimEnd() + "." + serie.TrimEnd());
                    Log.WriteLine("Gravando arquivo pasta controle: \n" + numeroNota.TrimEnd()
                                         + serie + " contendo o protocolo " + protocolo);
                    // StreamWriter overwrites any earlier file for the same RPS, so a resend keeps
                    // only the newest protocol.
                    StreamWriter sw = new StreamWriter(arquivo);
                    sw.WriteLine(protocolo);
                    sw.Close();
                }
                catch (Exception erro)
                {
                    Log.WriteLine("ERRO: " + erro.Message);
                }
            }
            else
            {
                Log.WriteLine("Nota processada com erros");
                // Only the first listaMensagens element is converted; any further ones in the same
                // reply are ignored.
                resposta = CriaSoapResposta("EnviarLoteRpsResposta", listaMensagens[0]);
            }
        }

        /// <summary>
        /// No request is sent; resposta is whatever Rotinas.OperacaoNaoImplementada returns for
        /// this operation name.
        /// </summary>
        public void BeltaroEnviarLoteRpsSincrono(BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, int tentativas, int intervalo,
          ref string resposta)
        {
            Log.WriteLine("plugin_betha_rtc BeltaroEnviarLoteRpsSincrono " + VersaoFormatada());
            resposta = Rotinas.OperacaoNaoImplementada("EnviarLoteRpsSincrono");
        }

        /// <summary>
        /// Shared status query for the lot lookup and the RPS lookup. It posts
        /// ConsultarStatusDpsEnvio and maps the reply to three outcomes: no note number yet (E99
        /// with Situacao 2), a note found (ListaNfse with Situacao 4, and the access key saved for
        /// CarregaChave), or server messages (Situacao 3).
        /// </summary>
        public void BeltaroConsultarBase(string tipoResp, string ambiente, string codIbge, string cnpj, string protocolo,
                                    string url, X509Certificate2 certificado, ref string resposta)
        {
            //atribui valores para  xmlns e minimizar erro no envio da requisição, pois  o servidor rejeita  xmlns desnecessários
            var doc = new System.Xml.XmlDocument();

            // The children are sent in the order added here, and tipoIntegracao is fixed to
            // EMISSAO.
            var element = doc.CreateElement("ConsultarStatusDpsEnvio");
            element.AppendChild(CriaChildElement("tpAmb", ambiente, doc));
            element.AppendChild(CriaChildElement("codigoIbge", codIbge, doc));
            element.AppendChild(CriaChildElement("cpfCnpjPrestador", cnpj, doc));
            element.AppendChild(CriaChildElement("protocolo", protocolo, doc));
            element.AppendChild(CriaChildElement("tipoIntegracao", "EMISSAO", doc));

            string xmlString = CriaSoapEnvelope(element);
            // The document is cleared and reloaded from the envelope text only so
            // FormatXmlDocument can log an indented copy. The unformatted xmlString is what
            // actually gets sent.
            doc.RemoveAll();
            doc.LoadXml(xmlString);

            Log.WriteLine("ENVIO TRANSMITE \n" + FormatXmlDocument(doc));

            resposta = Transmite(url, certificado, "ConsultarStatusDps", xmlString);

            Log.WriteLine("RESPOSTA TRANSMITE \n" + resposta);

            XmlDocument xmlResp = new XmlDocument();
            xmlResp.XmlResolver = null;
            xmlResp.LoadXml(resposta);

            var msgDoc = new System.Xml.XmlDocument();

            // ToUpper makes the test case-insensitive. "ConsultarNfseRpsResposta" contains NFSE
            // once upper-cased and gets null; "ConsultarLoteRpsResposta" does not and gets a
            // Situacao element.
            XmlElement situacao = (!tipoResp.ToUpper().Contains("NFSE")) ? msgDoc.CreateElement("Situacao") : null;

            //trata caso tenha retornado mensagens
            XmlNodeList listaMensagens = xmlResp.GetElementsByTagName("listaMensagens", "*");

            if (listaMensagens == null || listaMensagens.Count.Equals(0))
            {
                string numeroNota; string chaveAcesso; string numeroDPS; string serieDps; string dataRecebimento; string linkPdf;

                // Two reply shapes are accepted. ConsultarStatusDpsEmissaoResposta carries the
                // fields directly, while ConsultarStatusDpsResposta nests them under Emissao; the
                // first shape is checked first.
                var consStatus = xmlResp.GetElementsByTagName("ConsultarStatusDpsEmissaoResposta", "*");
                if (consStatus != null && consStatus.Count > 0)
                {
                    Resposta.Erro.ConsultarStatusDpsEmissaoResposta dps = DeserializeFromXmlNode<Resposta.Erro.ConsultarStatusDpsEmissaoResposta>(RemovePrefix(consStatus[0]));
                    dataRecebimento = dps.DataHoraRecebimento;
                    numeroNota = dps.NumeroNotaFiscal.ToString();
                    chaveAcesso = dps.ChaveAcesso;
                    numeroDPS = dps.NumeroDps;
                    serieDps = dps.SerieDps;
                    linkPdf = dps.LinkPdf;
                }
                else
                {
                    // If neither shape is present, consStatus[0] is null, DeserializeFromXmlNode
                    // returns null and reading its fields throws, which is not caught in this
                    // method.
                    consStatus = xmlResp.GetElementsByTagName("ConsultarStatusDpsResposta", "*");
                    Resposta.Erro.ConsultarStatusDpsResposta dps = DeserializeFromXmlNode<Resposta.Erro.ConsultarStatusDpsResposta>(RemovePrefix(consStatus[0]));
                    dataRecebimento = dps.DataHoraRecebimento;
                    numeroNota = dps.Emissao.NumeroNotaFiscal;
                    chaveAcesso = dps.Emissao.ChaveAcesso;
                    numeroDPS = dps.Emissao.NumeroDps;
                    serieDps = dps.Emissao.SerieDps;
                    linkPdf = dps.Emissao.LinkPdf;
                }

                // A blank note number means the DPS is still being processed. The reply is then an
                // error message rather than an empty list, and no control file is written.
                if (string.IsNullOrWhiteSpace(numeroNota))
                {
                    if (situacao != null)
                        situacao.InnerText = "2";

                    //responde direto ao pedir consulta da nota
                    resposta = CriaRespErro(tipoResp, "E99", "O lote ainda não foi processado",
                                            "Consulte o lote novamente mais tarde", situacao);
                    return;

                }
                else
                {
                    // Builds ListaNfse/CompNfse/Nfse/InfNfse from the few fields the status reply
                    // provides. DataEmissao, the RPS date and Competencia all reuse the receipt
                    // time, while Tipo, Status and OptanteSimplesNacional are fixed values.
                    XmlElement elemListNfse = msgDoc.CreateElement("ListaNfse");
                    XmlElement elemCompNfse = msgDoc.CreateElement("CompNfse");
                    XmlElement elemNfse = msgDoc.CreateElement("Nfse");

                    XmlElement infNfse = msgDoc.CreateElement("InfNfse");
                    infNfse.AppendChild(CriaChildElement("Numero", numeroNota, msgDoc));
                    infNfse.AppendChild(CriaChildElement("CodigoVerificacao", chaveAcesso, msgDoc));
                    infNfse.AppendChild(CriaChildElement("DataEmissao", dataRecebimento, msgDoc));

                    var declaracaoPrestacaoServico = msgDoc.CreateElement("DeclaracaoPrestacaoServico");
                    var infDPS = msgDoc.CreateElement("InfDeclaracaoPrestacaoServico");
                    var rps = msgDoc.CreateElement("Rps");
                    var identificacaoRps = msgDoc.CreateElement("IdentificacaoRps");
                    identificacaoRps.AppendChild(CriaChildElement("Numero", numeroDPS, msgDoc));
                    identificacaoRps.AppendChild(CriaChildElement("Serie", serieDps, msgDoc));
                    identificacaoRps.AppendChild(CriaChildElement("Tipo", "1", msgDoc));
                    rps.AppendChild(identificacaoRps);
                    rps.AppendChild(CriaChildElement("DataEmissao", dataRecebimento, msgDoc));
                    rps.AppendChild(CriaChildElement("Status", "1", msgDoc));
                    infDPS.AppendChild(rps);
                    infDPS.AppendChild(CriaChildElement("Competencia", dataRecebimento, msgDoc));
                    infDPS.AppendChild(CriaChildElement("OptanteSimplesNacional", "2", msgDoc));
                    declaracaoPrestacaoServico.AppendChild(infDPS);
                    infNfse.AppendChild(declaracaoPrestacaoServico);

                    var nfseXml = msgDoc.CreateElement("NfseXml");
                    // NfseXml carries the PDF link inside a CDATA section, so characters such as &
                    // in the link are written unescaped.
                    nfseXml.AppendChild(msgDoc.CreateCDataSection(linkPdf));
                    infNfse.AppendChild(nfseXml);

                    elemNfse.AppendChild(infNfse);
                    elemCompNfse.AppendChild(elemNfse);
                    elemListNfse.AppendChild(elemCompNfse);

                    // ListaNfse becomes msgDoc's root so CriaSoapResposta can import it; that
                    // import makes a copy, and msgDoc itself is not returned.
                    msgDoc.AppendChild(elemListNfse);

                    // Situacao is set to 4 only on this path, where a note number came back.
                    if (situacao != null) situacao.InnerText = "4";
                    resposta = CriaSoapResposta(tipoResp, elemListNfse, situacao);

                    //Gravando arquivo nfse na pasta controle para ser usado em outras consultas
                    var caminhoChave = CaminhoNaPasta("controle", cnpj + "." + numeroNota);
                    Log.WriteLine("Gravando arquivo pasta controle: \n" + caminhoChave
                                 + " contendo a chave de acesso " + chaveAcesso);
                    // The key file is controle/<cnpj>.<numeroNota> and holds one line with the
                    // access key, which CarregaChave reads before cancelling. The controle folder
                    // must already exist; BeltaroEnviarLoteRps is what creates it.
                    StreamWriter sw = new StreamWriter(caminhoChave);
                    sw.WriteLine(chaveAcesso);
                    sw.Close();
                }
            }
            else
            {
                // Server messages set Situacao to 3 before the list is converted.
                if (situacao != null) situacao.InnerText = "3";

                resposta = CriaSoapResposta(tipoResp, listaMensagens[0], situacao);
            }
            Log.WriteLine("RESPOSTA \n" + resposta);
        }

        /// <summary>
        /// Queries by the protocol the caller supplies. Ambiente "P" in any case maps to "1";
        /// anything else maps to "2", including null through the "H" fallback. The codigoIbge value
        /// comes from the configurator entry for the provider's CNPJ.
        /// </summary>
        public void BeltaroConsultarLoteRps(BeltaroConsultarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_betha_rtc BeltaroConsultarLoteRps " + VersaoFormatada());
            string cnpj = envio.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.Item;
            string ambiente = (envio.Ambiente ?? "H").ToUpper().Equals("P") ? "1" : "2";
            string codIbge = FunGenericas.BuscaComplementosConfigurador(cnpj, "codigoIbge");

            BeltaroConsultarBase("ConsultarLoteRpsResposta", ambiente, codIbge, cnpj,
                             envio.ConsultarLoteRpsEnvio.Protocolo, url, certificado, ref resposta);
        }

        /// <summary>
        /// Queries one RPS by reading the protocol that BeltaroEnviarLoteRps saved in
        /// controle/&lt;cnpj&gt;.&lt;numero&gt;.&lt;serie&gt;. When that file is missing or
        /// unreadable, the error is logged, protocolo stays empty and the query is still sent, so
        /// the service decides the outcome.
        /// </summary>
        public void BeltaroConsultarNfseRps(BeltaroConsultarNfseRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_betha_rtc BeltaroConsultarNfseRps " + VersaoFormatada());
            string cnpj = envio.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.Item;

            string protocolo = "";

            // This first value only feeds the log line below. The path actually opened is rebuilt
            // through CaminhoNaPasta inside the try.
            string caminhoProtocolo = "controle\\" + cnpj + "." + envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero.TrimEnd()
                                                     + "." + envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Serie.TrimEnd();

            Log.WriteLine("Diretorio Completo = " + caminhoProtocolo);
            try
            {
                // A number or series that would resolve outside controle makes CaminhoNaPasta
                // throw; the catch turns that into a log line and an empty protocolo.
                caminhoProtocolo = CaminhoNaPasta("controle", cnpj + "." + envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero.TrimEnd()
                                                     + "." + envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Serie.TrimEnd());
                StreamReader sr = new StreamReader(caminhoProtocolo);
                protocolo = sr.ReadToEnd();
                sr.Close();
                Log.WriteLine("Protocolo = " + protocolo);
            }
            catch (Exception e)
            {
                Log.WriteLine(e.Message);
            }

            string ambiente = (envio.Ambiente ?? "H").ToUpper().Equals("P") ? "1" : "2";
            string codIbge = FunGenericas.BuscaComplementosConfigurador(cnpj, "codigoIbge");

            BeltaroConsultarBase("ConsultarNfseRpsResposta", ambiente, codIbge, cnpj,
                              protocolo, url, certificado, ref resposta);
        }

        /// <summary>
        /// Sends nothing; resposta comes from Rotinas.OperacaoNaoImplementada.
        /// </summary>
        public void BeltaroConsultarNfse(BeltaroConsultarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_betha_rtc BeltaroConsultarNfse " + VersaoFormatada());

            resposta = Rotinas.OperacaoNaoImplementada("BeltaroConsultarNfse");
        }

        /// <summary>
        /// Reads the access key that BeltaroConsultarBase saved for a note. A number longer than 10
        /// characters loses its first four characters and the rest is parsed as int, so
        /// "999900000000123" becomes "123". If the rest does not parse as an int, the number is
        /// used as given. Returns "" when the file is absent or cannot be read.
        /// </summary>
        public static string CarregaChave(string cnpj, string numNfe)
        {
            int tmp;
            if (numNfe.Length > 10)
            {
                if (int.TryParse(numNfe.Substring(4), out tmp))
                    numNfe = tmp.ToString();
            }

            // The name must match the one BeltaroConsultarBase wrote, <cnpj>.<numeroNota>, so the
            // number here has to reduce to the same digits the service returned.
            var nomeArquivo = cnpj + "." + numNfe;
            Log.WriteLine("Procurando arquivo " + nomeArquivo);
            string caminhoChave = CaminhoNaPasta("controle", nomeArquivo);
            if (File.Exists(caminhoChave))
            {
                Log.WriteLine("Encontrado arquivo: " + caminhoChave);
                try
                {
                    StreamReader sr = new StreamReader(caminhoChave);
                    // Only the first line is read, which drops the line break that WriteLine added
                    // when the key was saved.
                    var chaveAcesso = sr.ReadLine();
                    sr.Close();
                    return chaveAcesso;
                }
                catch (Exception erro)
                {
                    Log.WriteLine("Erro: " + erro.Message);
                    return "";
                }
            }
            else
            {
                Log.WriteLine("Arquivo não encontrado.");
                return "";
            }
        }

        /// <summary>
        /// Cancels a note by sending a hand-built RecepcionarEventoCancelamentoEnvio event. The
        /// access key comes from CarregaChave; without a key an E99 reply is returned and nothing
        /// is sent. On success the reply is not parsed for data: the confirmation is rebuilt from
        /// the request values and the local timestamp.
        /// </summary>
        public void BeltaroCancelarNfse(BeltaroCancelarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_betha_rtc BeltaroCancelarNfse " + VersaoFormatada());
            var doc = new System.Xml.XmlDocument();

            string ambiente = (envio.Ambiente ?? "H").ToUpper().Equals("P") ? "1" : "2";
            // UTC time with milliseconds and a Z suffix. The same string is used for dhProc,
            // dhEvento and the DataHora of the confirmation built later.
            string dataHora = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"); //2020-07-06T14:51:32.713Z

            string nNfe = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero;
            string CNPJ = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item;

            string chave = CarregaChave(CNPJ, nNfe);
            if (String.IsNullOrWhiteSpace(chave))
            {
                resposta = CriaRespErro("CancelarNfseResposta", "E99", "Chave não localizada.",
                                        "Verifique o log e contate o suporte.");
            }
            else
            {
                // Both ids are the key framed by a fixed prefix and the fixed suffix 101101001,
                // for example "PRE" + key + "101101001"; the prefix is the only difference between
                // the two.
                var idPedRegEvt = string.Format("PRE{0}101101001", chave);
                var idEvento = string.Format("EVT{0}101101001", chave);

                XmlElement recepcionarEventoCancelamentoEnvio = doc.CreateElement("RecepcionarEventoCancelamentoEnvio");

                XmlElement evento = doc.CreateElement("evento");
                evento.SetAttribute("versao", "1.0");

                XmlElement infEvento = doc.CreateElement("infEvento");
                infEvento.SetAttribute("id", idEvento);

                infEvento.AppendChild(CriaChildElement("verAplic", "1.0", doc));
                infEvento.AppendChild(CriaChildElement("ambGer", ambiente, doc));
                infEvento.AppendChild(CriaChildElement("nSeqEvento", "1", doc));
                infEvento.AppendChild(CriaChildElement("dhProc", dataHora, doc));
                infEvento.AppendChild(CriaChildElement("nDFe", nNfe, doc));

                XmlElement pedRegEvento = doc.CreateElement("pedRegEvento");
                pedRegEvento.SetAttribute("versao", "1.0");

                XmlElement infPedReg = doc.CreateElement("infPedReg");
                infPedReg.SetAttribute("id", idPedRegEvt);

                infPedReg.AppendChild(CriaChildElement("chNFSe", chave, doc));
                infPedReg.AppendChild(CriaChildElement("CNPJAutor", CNPJ, doc));
                infPedReg.AppendChild(CriaChildElement("dhEvento", dataHora, doc));
                infPedReg.AppendChild(CriaChildElement("tpAmb", ambiente, doc));
                infPedReg.AppendChild(CriaChildElement("verAplic", "1.0", doc));

                // The cancellation reason is fixed to cMotivo 1 with a constant text, regardless
                // of the CodigoCancelamento the caller sent.
                XmlElement e101101 = doc.CreateElement("e101101");
                e101101.AppendChild(CriaChildElement("xDesc", "Cancelamento de NFS-e", doc));//cancelamentoDeNfse
                e101101.AppendChild(CriaChildElement("cMotivo", "1", doc));
                e101101.AppendChild(CriaChildElement("xMotivo", "CANCELAMENTO DA NOTA NFS-e", doc));

                infPedReg.AppendChild(e101101);

                pedRegEvento.AppendChild(infPedReg);

                infEvento.AppendChild(pedRegEvento);

                evento.AppendChild(infEvento);

                recepcionarEventoCancelamentoEnvio.AppendChild(evento);

                // CriaSoapEnvelope copies the tree into a new document, which is why doc can be
                // cleared right afterwards.
                string xmlString = CriaSoapEnvelope(recepcionarEventoCancelamentoEnvio);

                doc.RemoveAll();

                // doc is reused here only to load the envelope and produce the indented log text.
                doc.LoadXml(xmlString);

                Log.WriteLine("ENVIO TRANSMITE \n" + FormatXmlDocument(doc));

                resposta = Transmite(url, certificado, "RecepcionarEventoCancelamento", xmlString);

                Log.WriteLine("RESPOSTA TRANSMITE \n" + resposta);

                XmlDocument xmlResp = new XmlDocument();
                xmlResp.XmlResolver = null;
                xmlResp.LoadXml(resposta);

                var msgDoc = new System.Xml.XmlDocument();

                //trata caso tenha retornado mensagens
                XmlNodeList listaMensagens = xmlResp.GetElementsByTagName("listaMensagens", "*");

                // No messages means the event was accepted. The reply is then assembled locally
                // from the request's number, CNPJ, municipal registration and municipality, with
                // CodigoCancelamento fixed to 2.
                if (listaMensagens == null || listaMensagens.Count.Equals(0))
                {
                    // doc still has PreserveWhitespace set by FormatXmlDocument; RemoveAll clears
                    // its nodes so the confirmation can be built in the same document.
                    doc.RemoveAll();
                    XmlElement elemRetCancelNfs = doc.CreateElement("RetCancelamento");
                    XmlElement elemNfseCancel = doc.CreateElement("NfseCancelamento");
                    elemNfseCancel.SetAttribute("versao", "2.00");
                    XmlElement elemConfirmacao = doc.CreateElement("Confirmacao");
                    XmlElement elemPedido = doc.CreateElement("Pedido");
                    XmlElement elemInfPedidoCancelamento = doc.CreateElement("InfPedidoCancelamento");
                    XmlElement elemIdentificacaoNfse = doc.CreateElement("IdentificacaoNfse");
                    elemIdentificacaoNfse.AppendChild(CriaChildElement("Numero", nNfe, doc));
                    XmlElement elemCpfCnpj = doc.CreateElement("CpfCnpj");
                    elemCpfCnpj.AppendChild(CriaChildElement("Cnpj", CNPJ, doc));
                    elemIdentificacaoNfse.AppendChild(elemCpfCnpj);
                    elemIdentificacaoNfse.AppendChild(CriaChildElement("InscricaoMunicipal", envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal, doc));
                    elemIdentificacaoNfse.AppendChild(CriaChildElement("CodigoMunicipio", envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio.ToString(), doc));
                    elemInfPedidoCancelamento.AppendChild(elemIdentificacaoNfse);
                    elemInfPedidoCancelamento.AppendChild(CriaChildElement("CodigoCancelamento", "2", doc));
                    elemPedido.AppendChild(elemInfPedidoCancelamento);
                    elemConfirmacao.AppendChild(elemPedido);
                    elemConfirmacao.AppendChild(CriaChildElement("DataHora", dataHora, doc));
                    elemNfseCancel.AppendChild(elemConfirmacao);
                    elemRetCancelNfs.AppendChild(elemNfseCancel);
                    // RetCancelamento contains no listaMensagens, so CriaSoapResposta imports it
                    // unchanged under CancelarNfseResposta.
                    resposta = CriaSoapResposta("CancelarNfseResposta", elemRetCancelNfs);
                }
                else
                    resposta = CriaSoapResposta("CancelarNfseResposta", listaMensagens[0]);
                Log.WriteLine("RESPOSTA \n" + resposta);
            }
        }

        private string ConsultarSituacaoLoteRps(BeltaroConsultarLoteRpsEnvio envio, string url, X509Certificate2 certificado)
        {
            return "";
        }
        
        /// <summary>
        /// Maps the RPS batch to a single TCDPS. The loop runs QuantidadeRps times, which must not
        /// exceed the length of ListaRps, and every pass writes into the same dest. The returned
        /// object therefore holds the values of the last RPS, while
        /// SalvaArquivoConsultaRps_ChaveDPS stores an id for each one. Optional values are looked
        /// up on the RPS first, then in the per-RPS complement, then in the configurator for the
        /// lot CNPJ, whose results are trimmed and upper-cased.
        /// </summary>
        private TCDPS ConverteEnviarLoteRpsEnvio_DPS(BeltaroEnviarLoteRpsEnvio envio, EnviarLoteRpsEnvio orig)
        {
            // Read once before the loop. "sim" in any case leaves the provider's municipal
            // registration out of every prest block.
            string naoEnviarInscricaoPrestador = FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "naoEnviarInscricaoMunicipalPrestador");

            TCDPS dest = new TCDPS();
            dest.infDPS = new TCInfDPS();
            dest.infDPS.valores = new TCInfoValores();
            dest.infDPS.valores.trib = new TCInfoTributacao();
            dest.infDPS.valores.trib.totTrib = new TCTribTotal();

            dest.versao = "1.01";

            DateTime dataAtual = System.DateTime.Now;
            // The offset comes from the current clock, for example "-03:00", and is appended to
            // each emission date below. An RPS dated in a period with a different offset still
            // gets today's offset.
            string timeZone = dataAtual.ToString("zzz");

            for (int i = 0; i < orig.LoteRps.QuantidadeRps; i++)
            {
                tcInfRps infRps = orig.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Rps;
                tcInfDeclaracaoPrestacaoServico declaracaoOrig = orig.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico;
                dest.infDPS.id = "DPS" + envio.ComplementoLote.DadosPrestador.Endereco.CodigoMunicipio +
                "2" + orig.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Prestador.CpfCnpj.Item
                  + orig.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Serie.PadLeft(5, '0')
                   + orig.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Numero.PadLeft(15, '0');

                // The id is saved before the rest of the mapping, so it is on disk even if a later
                // step throws.
                SalvaArquivoConsultaRps_ChaveDPS(dest.infDPS.id, declaracaoOrig.Prestador.CpfCnpj.Item, infRps.IdentificacaoRps);

                // Ambiente "P" in any case selects Item1 and anything else Item2; null falls back
                // to "H".
                dest.infDPS.tpAmb = (envio.Ambiente ?? "H").ToUpper() == "P" ? TSTipoAmbiente.Item1 : TSTipoAmbiente.Item2;

                // DataEmissao is formatted without an offset and the clock offset is appended,
                // giving yyyy-MM-ddTHH:mm:ss-03:00 for example.
                dest.infDPS.dhEmi = declaracaoOrig.Rps.DataEmissao.ToString("yyyy-MM-ddTHH:mm:ss") + timeZone;
                dest.infDPS.verAplic = "1";

                dest.infDPS.serie = infRps.IdentificacaoRps.Serie;
                dest.infDPS.nDPS = infRps.IdentificacaoRps.Numero;
                dest.infDPS.dCompet = declaracaoOrig.Competencia.ToString("yyyy-MM-dd");//"2015-04-11";

                // tpEmit is fixed to Item1, which is the value the tipoEmitente checks below
                // compare against.
                dest.infDPS.tpEmit = TSEmitenteDPS.Item1;
                dest.infDPS.cLocEmi = orig.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Servico.CodigoMunicipio.ToString();

                // Substitution data is written only when the RPS names a replaced RPS. cMotivo
                // starts at Item01, and the key and the reason text start at null.
                if (declaracaoOrig.Rps.RpsSubstituido != null)
                {
                    dest.infDPS.subst = new TCSubstituicao();
                    dest.infDPS.subst.chSubstda = null;
                    dest.infDPS.subst.cMotivo = TSCodJustSubst.Item01;
                    dest.infDPS.subst.xMotivo = null;

                    // The replaced note's key is taken from the service first, then from the RPS
                    // complement, then from the configurator. The first non-empty value wins, and
                    // the key stays unset when all three are empty.
                    string nfseSubstituir = orig.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Servico.chNFSubstituida;
                    if (String.IsNullOrWhiteSpace(nfseSubstituir))
                        nfseSubstituir = FunGenericas.BuscaCampoComplementoRps(
                            envio, "chNFSubstituida", infRps.IdentificacaoRps.Numero,
                            infRps.IdentificacaoRps.Serie, infRps.IdentificacaoRps.Tipo);

                    if (string.IsNullOrEmpty(nfseSubstituir))
                        nfseSubstituir = FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "chNFSubstituida").Trim().ToUpper();

                    if (!string.IsNullOrEmpty(nfseSubstituir))
                        dest.infDPS.subst.chSubstda = nfseSubstituir;

                    string codMotivoSubst = orig.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Servico.cMotivo;
                    if (String.IsNullOrWhiteSpace(codMotivoSubst))
                        codMotivoSubst = FunGenericas.BuscaCampoComplementoRps(
                            envio, "codMotivoSubst", infRps.IdentificacaoRps.Numero,
                            infRps.IdentificacaoRps.Serie, infRps.IdentificacaoRps.Tipo);

                    if (string.IsNullOrEmpty(codMotivoSubst))
                        codMotivoSubst = FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item,
                            "codMotivoSubst").Trim().ToUpper();

                    if (!string.IsNullOrEmpty(codMotivoSubst))
                    {
                        // Codes "1" to "5" map to Item01 through Item05, and any other non-empty
                        // code maps to Item99. With no code at all, cMotivo keeps Item01.
                        switch (codMotivoSubst)
                        {
                            case "1":
                                dest.infDPS.subst.cMotivo = TSCodJustSubst.Item01;
                                break;
                            case "2":
                                dest.infDPS.subst.cMotivo = TSCodJustSubst.Item02;
                                break;
                            case "3":
                                dest.infDPS.subst.cMotivo = TSCodJustSubst.Item03;
                                break;
                            case "4":
                                dest.infDPS.subst.cMotivo = TSCodJustSubst.Item04;
                                break;
                            case "5":
                                dest.infDPS.subst.cMotivo = TSCodJustSubst.Item05;
                                break;
                            default:
                                dest.infDPS.subst.cMotivo = TSCodJustSubst.Item99;
                                break;
                        }
                    }

                    string motivoSubst = orig.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Servico.motivoSubst;
                    if (String.IsNullOrWhiteSpace(motivoSubst))
                        motivoSubst = FunGenericas.BuscaCampoComplementoRps(
                            envio, "motivoSubst", infRps.IdentificacaoRps.Numero,
                            infRps.IdentificacaoRps.Serie, infRps.IdentificacaoRps.Tipo);

                    if (string.IsNullOrEmpty(motivoSubst))
                        motivoSubst = FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "motivoSubst").Trim().ToUpper();

                    if (!string.IsNullOrEmpty(motivoSubst))
                        dest.infDPS.subst.xMotivo = motivoSubst;
                }

                // The enum name is compared as text. Item1 sends only the document and municipal
                // registration and sets name, contacts, CAEPF and address to null; the other
                // branch fills them from ComplementoLote.
                var tipoEmitente = dest.infDPS.tpEmit.ToString();
                //se for prestador é diferente de tipo prestador (tipoEmitente.Equals("Item2"))
                if (tipoEmitente.Equals("Item1"))
                {
                    dest.infDPS.prest = new TCInfoPrestador();
                    dest.infDPS.prest.Item = declaracaoOrig.Prestador.CpfCnpj.Item;
                    // Translates the input's CNPJ/CPF choice into this schema's enum; any choice
                    // other than CNPJ becomes CPF.
                    dest.infDPS.prest.ItemElementName = declaracaoOrig.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.CNPJ ? nfse_betha_DPS_v1_00.ItemChoiceType.CNPJ : nfse_betha_DPS_v1_00.ItemChoiceType.CPF;
                    dest.infDPS.prest.CAEPF = null;
                    dest.infDPS.prest.IM = naoEnviarInscricaoPrestador
                                        .Equals("sim", StringComparison.OrdinalIgnoreCase)
                                        ? null
                                        : declaracaoOrig.Prestador.InscricaoMunicipal;
                    dest.infDPS.prest.xNome = null;
                    dest.infDPS.prest.email = null;
                    dest.infDPS.prest.fone = null;

                    dest.infDPS.prest.end = new TCEndereco();
                    // Only the null assignment stays, so the provider block carries no address.
                    dest.infDPS.prest.end = null;
                }
                else
                {
                    dest.infDPS.prest = new TCInfoPrestador();
                    dest.infDPS.prest.Item = declaracaoOrig.Prestador.CpfCnpj.Item;
                    dest.infDPS.prest.ItemElementName = declaracaoOrig.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.CNPJ ? nfse_betha_DPS_v1_00.ItemChoiceType.CNPJ : nfse_betha_DPS_v1_00.ItemChoiceType.CPF;
                    dest.infDPS.prest.CAEPF = null;
                    dest.infDPS.prest.IM = naoEnviarInscricaoPrestador
                                            .Equals("sim", StringComparison.OrdinalIgnoreCase)
                                        ? null
                                        : declaracaoOrig.Prestador.InscricaoMunicipal;
                    dest.infDPS.prest.xNome = envio.ComplementoLote.DadosPrestador.RazaoSocial;
                    dest.infDPS.prest.email = envio.ComplementoLote.DadosPrestador.Contato.Email;
                    dest.infDPS.prest.fone = envio.ComplementoLote.DadosPrestador.Contato.Telefone;

                    dest.infDPS.prest.end = new TCEndereco();
                    dest.infDPS.prest.end.xLgr = envio.ComplementoLote.DadosPrestador.Endereco.Endereco;
                    dest.infDPS.prest.end.nro = envio.ComplementoLote.DadosPrestador.Endereco.Numero;
                    dest.infDPS.prest.end.xCpl = envio.ComplementoLote.DadosPrestador.Endereco.Complemento;
                    dest.infDPS.prest.end.xBairro = envio.ComplementoLote.DadosPrestador.Endereco.Bairro;

                    TCEnderNac endBr = new TCEnderNac();
                    endBr.cMun = envio.ComplementoLote.DadosPrestador.Endereco.CodigoMunicipio.ToString();
                    // The CEP is left-padded to 8 digits, so "1234567" becomes "01234567".
                    endBr.CEP = envio.ComplementoLote.DadosPrestador.Endereco.Cep.PadLeft(8, '0');

                    dest.infDPS.prest.end.Item = endBr;
                }

                dest.infDPS.prest.regTrib = new TCRegTrib();
                // regApTribSN is serialized only when its Specified flag is true, which happens
                // below only when sndNac is 3.
                dest.infDPS.prest.regTrib.regApTribSNSpecified = false;

                // sndNac records the Simples choice for the totals at the end: 1 for a non-optant,
                // 2 for RegimeEspecialTributacao 5, and 3 for 6 or any other regime.
                short sndNac = 0;
                // OptanteSimplesNacional 2 is the only value treated as non-optant; every other
                // value goes through the regime switch.
                if (declaracaoOrig.OptanteSimplesNacional.Equals(2))
                {
                    dest.infDPS.prest.regTrib.opSimpNac = TSOpSimpNac.NaoOptanteOptante;
                    sndNac = 1;
                }
                else
                {
                    switch (declaracaoOrig.RegimeEspecialTributacao)
                    {
                        case 5:
                            dest.infDPS.prest.regTrib.opSimpNac = TSOpSimpNac.OptanteMEIanteMEI;
                            sndNac = 2;
                            break;
                        case 6:
                            dest.infDPS.prest.regTrib.opSimpNac = TSOpSimpNac.OptanteMEEPP;
                            sndNac = 3;
                            break;
                        default:
                            dest.infDPS.prest.regTrib.opSimpNac = TSOpSimpNac.OptanteMEEPP;
                            sndNac = 3;
                            break;
                    }
                }

                if (sndNac.Equals(3))
                    dest.infDPS.prest.regTrib.regApTribSNSpecified = true;

                // A configurator value of "1", "2" or "3" picks the matching enum member, and
                // anything else picks Item1. The value reaches the XML only when Specified was set
                // above.
                string sn = FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "regApTribSN").Trim().ToUpper();

                switch (sn)
                {
                    case "1":
                        dest.infDPS.prest.regTrib.regApTribSN = TSRegimeApuracaoSimpNac.Item1;
                        break;
                    case "2":
                        dest.infDPS.prest.regTrib.regApTribSN = TSRegimeApuracaoSimpNac.Item2;
                        break;
                    case "3":
                        dest.infDPS.prest.regTrib.regApTribSN = TSRegimeApuracaoSimpNac.Item3;
                        break;
                    default:
                        dest.infDPS.prest.regTrib.regApTribSN = TSRegimeApuracaoSimpNac.Item1;
                        break;
                }

                // Regime codes map as written: 0 to Item0, 1 to Item3, 2 to Item2, 3 to Item6, 4
                // to Item1, and 5, 6 or any other value to Item0.
                switch (declaracaoOrig.RegimeEspecialTributacao)
                {
                    case 0:
                        dest.infDPS.prest.regTrib.regEspTrib = TSRegEspTrib.Item0;
                        break;
                    case 1:
                        dest.infDPS.prest.regTrib.regEspTrib = TSRegEspTrib.Item3;
                        break;
                    case 2:
                        dest.infDPS.prest.regTrib.regEspTrib = TSRegEspTrib.Item2;
                        break;
                    case 3:
                        dest.infDPS.prest.regTrib.regEspTrib = TSRegEspTrib.Item6;
                        break;
                    case 4:
                        dest.infDPS.prest.regTrib.regEspTrib = TSRegEspTrib.Item1;
                        break;
                    case 5:
                        dest.infDPS.prest.regTrib.regEspTrib = TSRegEspTrib.Item0;
                        break;
                    case 6:
                        dest.infDPS.prest.regTrib.regEspTrib = TSRegEspTrib.Item0;
                        break;
                    default:
                        dest.infDPS.prest.regTrib.regEspTrib = TSRegEspTrib.Item0;
                        break;
                }

                dest.infDPS.toma = new TCInfoPessoa();
                dest.infDPS.toma.Item = declaracaoOrig.Tomador.IdentificacaoTomador.CpfCnpj.Item;
                dest.infDPS.toma.ItemElementName = declaracaoOrig.Tomador.IdentificacaoTomador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.CNPJ ? nfse_betha_DPS_v1_00.ItemChoiceType1.CNPJ : nfse_betha_DPS_v1_00.ItemChoiceType1.CPF;

                // The taker's CAEPF comes from the RPS complement, otherwise from the
                // configurator, and is omitted when both are empty.
                string CAEPF_Tomador = FunGenericas.BuscaCampoComplementoRps(
                                         envio, "CAEPF_Tomador", infRps.IdentificacaoRps.Numero, infRps.IdentificacaoRps.Serie,
                                         infRps.IdentificacaoRps.Tipo);

                if (string.IsNullOrEmpty(CAEPF_Tomador))
                    CAEPF_Tomador = FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "CAEPF_Tomador").Trim().ToUpper();

                if (!string.IsNullOrEmpty(CAEPF_Tomador))
                    dest.infDPS.toma.CAEPF = CAEPF_Tomador;

                dest.infDPS.toma.IM = declaracaoOrig.Tomador.IdentificacaoTomador.InscricaoMunicipal;
                dest.infDPS.toma.xNome = declaracaoOrig.Tomador.RazaoSocial;
                // Tomador.Contato and Tomador.Endereco are read without null checks, so both must
                // be present.
                dest.infDPS.toma.email = declaracaoOrig.Tomador.Contato.Email;
                dest.infDPS.toma.fone = declaracaoOrig.Tomador.Contato.Telefone;
                dest.infDPS.toma.end = new TCEndereco();



                // An exact, case-sensitive "EX" state marks a foreign taker. The document is then
                // sent as NIF, and a foreign address is built whose cEndPost, xCidade and
                // xEstProvReg default to "EXTERIOR" unless the complement or configurator supplies
                // them.
                if (declaracaoOrig.Tomador.Endereco.Uf.Equals("EX"))
                {
                    var endExterior = new TCEnderExt();
                    dest.infDPS.toma.Item = declaracaoOrig.Tomador.IdentificacaoTomador.CpfCnpj.Item;
                    dest.infDPS.toma.ItemElementName = nfse_betha_DPS_v1_00.ItemChoiceType1.NIF;
                    endExterior.cPais = declaracaoOrig.Tomador.Endereco.CodigoPais.ToString();
                    endExterior.cEndPost = "EXTERIOR";
                    endExterior.xCidade = "EXTERIOR";
                    endExterior.xEstProvReg = "EXTERIOR";

                    string endPostExterior = FunGenericas.BuscaCampoComplementoRps(envio, "endPostExterior",
                                                infRps.IdentificacaoRps.Numero, infRps.IdentificacaoRps.Serie,
                                                infRps.IdentificacaoRps.Tipo);

                    if (string.IsNullOrEmpty(endPostExterior))
                        endPostExterior = FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "endPostExterior").Trim().ToUpper();

                    if (!string.IsNullOrEmpty(endPostExterior))
                        endExterior.cEndPost = endPostExterior;

                    string cidadeExterior = FunGenericas.BuscaCampoComplementoRps(envio, "cidadeExterior",
                                                infRps.IdentificacaoRps.Numero, infRps.IdentificacaoRps.Serie,
                                                infRps.IdentificacaoRps.Tipo);

                    if (string.IsNullOrEmpty(cidadeExterior))
                        cidadeExterior = FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "cidadeExterior").Trim().ToUpper();
                    if (!string.IsNullOrEmpty(cidadeExterior))
                        endExterior.xCidade = cidadeExterior;

                    string estProvExterior = FunGenericas.BuscaCampoComplementoRps(envio, "estProvExterior",
                                                 infRps.IdentificacaoRps.Numero, infRps.IdentificacaoRps.Serie,
                                                 infRps.IdentificacaoRps.Tipo);

                    if (string.IsNullOrEmpty(estProvExterior))
                        estProvExterior = FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "estProvExterior").Trim().ToUpper();

                    if (!string.IsNullOrEmpty(estProvExterior))
                        endExterior.xEstProvReg = estProvExterior;
                    
                    dest.infDPS.toma.end.Item = endExterior;
                }
                else
                {
                    dest.infDPS.toma.end.xLgr = declaracaoOrig.Tomador.Endereco.Endereco;
                    dest.infDPS.toma.end.nro = declaracaoOrig.Tomador.Endereco.Numero;
                    dest.infDPS.toma.end.xCpl = declaracaoOrig.Tomador.Endereco.Complemento;
                    dest.infDPS.toma.end.xBairro = declaracaoOrig.Tomador.Endereco.Bairro;

                    TCEnderNac endBr = new TCEnderNac();
                    endBr.cMun = declaracaoOrig.Tomador.Endereco.CodigoMunicipio.ToString();
                    endBr.CEP = declaracaoOrig.Tomador.Endereco.Cep.PadLeft(8, '0');

                    dest.infDPS.toma.end.Item = endBr;
                }

                // The intermediary block exists only when the RPS has one, and its phone, e-mail
                // and CAEPF are always null.
                if (declaracaoOrig.Intermediario != null)
                {
                    dest.infDPS.interm = new TCInfoPessoa();
                    dest.infDPS.interm.Item = declaracaoOrig.Intermediario.IdentificacaoIntermediario.CpfCnpj.Item;
                    dest.infDPS.interm.ItemElementName = declaracaoOrig.Intermediario.IdentificacaoIntermediario.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.CNPJ ? nfse_betha_DPS_v1_00.ItemChoiceType1.CNPJ : nfse_betha_DPS_v1_00.ItemChoiceType1.CPF;
                    dest.infDPS.interm.CAEPF = null;
                    dest.infDPS.interm.IM = declaracaoOrig.Intermediario.IdentificacaoIntermediario.InscricaoMunicipal;
                    dest.infDPS.interm.xNome = declaracaoOrig.Intermediario.RazaoSocial;
                    dest.infDPS.interm.fone = null;
                    dest.infDPS.interm.email = null;
                }

                dest.infDPS.serv = new TCServ();
                dest.infDPS.serv.locPrest = new TCLocPrest();
                dest.infDPS.serv.locPrest.cLocPrestacao = declaracaoOrig.Servico.CodigoMunicipio.ToString();

                dest.infDPS.serv.cServ = new TCCServ();
                // ItemListaServico is reduced to digits and left-padded to 6, so "14.01" becomes
                // "001401"; a value with more than 6 digits keeps only its first 6.
                dest.infDPS.serv.cServ.cTribNac = FormataNumero(declaracaoOrig.Servico.ItemListaServico, 6);
                dest.infDPS.serv.cServ.cTribMun = declaracaoOrig.Servico.CodigoTributacaoMunicipio;
                // Discriminacao is cut to at most 2000 characters; a shorter text passes whole.
                dest.infDPS.serv.cServ.xDescServ = declaracaoOrig.Servico.Discriminacao.Substring(0, Math.Min(2000, declaracaoOrig.Servico.Discriminacao.Length));

                var codigoNbs = declaracaoOrig.Servico.CodigoNbs;
                var nNbs = FunGenericas.BuscaCampoComplementoRps(envio, "CodigoNBS", infRps.IdentificacaoRps.Numero, infRps.IdentificacaoRps.Serie, infRps.IdentificacaoRps.Tipo);

                // The complement value is set first and then overwritten whenever
                // Servico.CodigoNbs is not null, even if empty, so the service field takes
                // priority. Dots are removed in both cases, turning "1.2345" into "12345".
                if (!String.IsNullOrEmpty(nNbs))
                    dest.infDPS.serv.cServ.cNBS = nNbs.Replace(".", "");

                if (codigoNbs != null)
                    dest.infDPS.serv.cServ.cNBS = codigoNbs.Replace(".", "");

                var codIntContrib = FunGenericas.BuscaCampoComplementoRps(
                                                envio, "codIntContrib", infRps.IdentificacaoRps.Numero, infRps.IdentificacaoRps.Serie,
                                                infRps.IdentificacaoRps.Tipo);

                if (string.IsNullOrEmpty(codIntContrib))
                    codIntContrib = FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item,
                                     "codIntContrib").Trim().ToUpper();

                if (!string.IsNullOrEmpty(codIntContrib))
                    dest.infDPS.serv.cServ.cIntContrib = codIntContrib;

                // Each of these groups is created and immediately set to null, so none of them
                // appears in the DPS.
                dest.infDPS.serv.comExt = new TCComExterior();
                dest.infDPS.serv.comExt = null;

                dest.infDPS.serv.lsadppu = new TCLocacaoSublocacao();
                dest.infDPS.serv.lsadppu = null;

                dest.infDPS.serv.obra = new TCInfoObra();
                dest.infDPS.serv.obra = null;

                dest.infDPS.serv.atvEvento = new TCAtvEvento();
                dest.infDPS.serv.atvEvento = null;

                dest.infDPS.serv.explRod = new TCExploracaoRodoviaria();
                dest.infDPS.serv.explRod = null;

                dest.infDPS.serv.infoCompl = new TCInfoCompl();
                dest.infDPS.serv.infoCompl = null;

                // valores is replaced here, discarding the object built before the loop; its trib
                // and totTrib are rebuilt below.
                dest.infDPS.valores = new TCInfoValores();

                dest.infDPS.valores.vServPrest = new TCVServPrest();

                if (tipoEmitente.Equals("Item1"))
                {
                    // With tpEmit Item1, vReceb stays null; other emitter types also send
                    // ValorServicos in it.
                    dest.infDPS.valores.vServPrest.vReceb = null;
                }
                else
                {
                    dest.infDPS.valores.vServPrest.vReceb
                        = declaracaoOrig.Servico.Valores.ValorServicos.ToString().Replace(",", ".");
                }

                // decimal.ToString follows the current culture, so a comma decimal separator is
                // swapped for a dot: 1500,75 becomes "1500.75". Default formatting adds no group
                // separators, so the Replace touches only the decimal point.
                dest.infDPS.valores.vServPrest.vServ
                    = declaracaoOrig.Servico.Valores.ValorServicos.ToString().Replace(",", ".");

                // The discount group is created only when at least one discount is positive, and
                // each value inside it is null unless that value is positive.
                if (declaracaoOrig.Servico.Valores.DescontoIncondicionado > 0 || declaracaoOrig.Servico.Valores.DescontoCondicionado > 0)
                {
                    dest.infDPS.valores.vDescCondIncond = new TCVDescCondIncond();
                    dest.infDPS.valores.vDescCondIncond.vDescIncond = (declaracaoOrig.Servico.Valores.DescontoIncondicionado > 0) ?
                        declaracaoOrig.Servico.Valores.DescontoIncondicionado.ToString().Replace(",", ".") : null;
                    dest.infDPS.valores.vDescCondIncond.vDescCond = (declaracaoOrig.Servico.Valores.DescontoCondicionado > 0) ?
                        declaracaoOrig.Servico.Valores.DescontoCondicionado.ToString().Replace(",", ".") : null;
                }

                dest.infDPS.valores.vDedRed = new TCInfoDedRed();
                dest.infDPS.valores.vDedRed = null;

                dest.infDPS.valores.trib = new TCInfoTributacao();
                dest.infDPS.valores.trib.tribMun = new TCTribMunicipal();

                // ExigibilidadeISS maps 1 to Item1, 2 and 3 to Item4, 4 to Item3 and 5 to Item2.
                // Values 6, 7 and others leave tribISSQN at the enum's default.
                switch (declaracaoOrig.Servico.ExigibilidadeISS)
                {
                    case 1:
                        dest.infDPS.valores.trib.tribMun.tribISSQN = TSTribISSQN.Item1;
                        break;
                    case 2:
                        dest.infDPS.valores.trib.tribMun.tribISSQN = TSTribISSQN.Item4;
                        break;
                    case 3:
                        dest.infDPS.valores.trib.tribMun.tribISSQN = TSTribISSQN.Item4;
                        break;
                    case 4:
                        dest.infDPS.valores.trib.tribMun.tribISSQN = TSTribISSQN.Item3;
                        break;
                    case 5:
                        dest.infDPS.valores.trib.tribMun.tribISSQN = TSTribISSQN.Item2;
                        break;
                }

                dest.infDPS.valores.trib.tribMun.BM = new TCBeneficioMunicipal();
                dest.infDPS.valores.trib.tribMun.BM = null;

                // IssRetido 1 and 2 are the only mapped values; anything else leaves tpRetISSQN at
                // its default.
                switch (declaracaoOrig.Servico.IssRetido)
                {
                    case 1:
                        dest.infDPS.valores.trib.tribMun.tpRetISSQN = TSTipoRetISSQN.RetidoPeloTomador;
                        break;
                    case 2:
                        dest.infDPS.valores.trib.tribMun.tpRetISSQN = TSTipoRetISSQN.NaoRetido;
                        break;
                }

                dest.infDPS.valores.trib.tribMun.pAliq = null;
                // The rate is sent only when positive, with the same comma-to-dot conversion.
                if (declaracaoOrig.Servico.Valores.Aliquota > 0)
                    dest.infDPS.valores.trib.tribMun.pAliq = declaracaoOrig.Servico.Valores.Aliquota.ToString().Replace(",", ".");

                dest.infDPS.valores.trib.tribMun.tpImunidadeSpecified = false;

                // ExigibilidadeISS 6 or 7 adds the suspension group. The immunity type comes from
                // the complement or configurator, mapping "0" to "5" to the matching member and
                // anything else to Item0. nProcesso is filled only when one of those sources has a
                // value, and tpSusp is Item1 for 6 and Item2 for 7.
                if (declaracaoOrig.Servico.ExigibilidadeISS.Equals(6) || declaracaoOrig.Servico.ExigibilidadeISS.Equals(7))
                {
                    dest.infDPS.valores.trib.tribMun.tpImunidadeSpecified = true;
                    dest.infDPS.valores.trib.tribMun.exigSusp = new TCExigSuspensa();

                    string tipoImunidadeISS = FunGenericas.BuscaCampoComplementoRps(envio, "tpImunidadeISS", infRps.IdentificacaoRps.Numero, infRps.IdentificacaoRps.Serie,
                                                        infRps.IdentificacaoRps.Tipo);

                    if (string.IsNullOrEmpty(tipoImunidadeISS))
                        tipoImunidadeISS = FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "tpImunidadeISS").Trim().ToUpper();

                    if (!string.IsNullOrEmpty(tipoImunidadeISS))
                    {
                        switch (tipoImunidadeISS)
                        {
                            case "0":
                                dest.infDPS.valores.trib.tribMun.tpImunidade = TSTipoImunidadeISSQN.Item0;
                                break;
                            case "1":
                                dest.infDPS.valores.trib.tribMun.tpImunidade = TSTipoImunidadeISSQN.Item1;
                                break;
                            case "2":
                                dest.infDPS.valores.trib.tribMun.tpImunidade = TSTipoImunidadeISSQN.Item2;
                                break;
                            case "3":
                                dest.infDPS.valores.trib.tribMun.tpImunidade = TSTipoImunidadeISSQN.Item3;
                                break;
                            case "4":
                                dest.infDPS.valores.trib.tribMun.tpImunidade = TSTipoImunidadeISSQN.Item4;
                                break;
                            case "5":
                                dest.infDPS.valores.trib.tribMun.tpImunidade = TSTipoImunidadeISSQN.Item5;
                                break;
                            default:
                                dest.infDPS.valores.trib.tribMun.tpImunidade = TSTipoImunidadeISSQN.Item0;
                                break;
                        }
                    }
                    else
                        dest.infDPS.valores.trib.tribMun.tpImunidade = TSTipoImunidadeISSQN.Item0;


                    dest.infDPS.valores.trib.tribMun.exigSusp.nProcesso = null;

                    string numProc = FunGenericas.BuscaCampoComplementoRps(envio, "nProcesso", infRps.IdentificacaoRps.Numero, infRps.IdentificacaoRps.Serie,
                                                        infRps.IdentificacaoRps.Tipo);
                    if (string.IsNullOrEmpty(numProc))
                        numProc = FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "nProcesso").Trim().ToUpper();
                    if (!string.IsNullOrEmpty(numProc))
                        dest.infDPS.valores.trib.tribMun.exigSusp.nProcesso = numProc;

                    switch (declaracaoOrig.Servico.ExigibilidadeISS)
                    {
                        case 6:
                            dest.infDPS.valores.trib.tribMun.exigSusp.tpSusp = TSOpExigSuspensa.Item1;
                            break;
                        case 7:
                            dest.infDPS.valores.trib.tribMun.exigSusp.tpSusp = TSOpExigSuspensa.Item2;
                            break;
                    }
                }

                dest.infDPS.valores.trib.tribFed = new TCTribFederal();

                // Each federal retention is sent only when positive: INSS as vRetCP, IR as
                // vRetIRRF and CSLL as vRetCSLL.
                if (declaracaoOrig.Servico.Valores.ValorInss > 0)
                    dest.infDPS.valores.trib.tribFed.vRetCP = declaracaoOrig.Servico.Valores.ValorInss.ToString().Replace(",", ".");

                if (declaracaoOrig.Servico.Valores.ValorIr > 0)
                    dest.infDPS.valores.trib.tribFed.vRetIRRF = declaracaoOrig.Servico.Valores.ValorIr.ToString().Replace(",", ".");

                if (declaracaoOrig.Servico.Valores.ValorCsll > 0)
                    dest.infDPS.valores.trib.tribFed.vRetCSLL = declaracaoOrig.Servico.Valores.ValorCsll.ToString().Replace(",", ".");

                // The IBSCBS group is copied field by field, and only when the RPS has one.
                // indPessoas is "0" when the provider and taker documents are equal, "1" when they
                // differ, and "" when either party is missing; a null document counts as "".
                if (declaracaoOrig.IBSCBS != null)
                {
                    var indPessoas = "";
                    if ((declaracaoOrig.Prestador != null) && (declaracaoOrig.Tomador != null))
                    {
                        var cpfCnpj_prestador = declaracaoOrig.Prestador.CpfCnpj.Item ?? "";
                        var cpfCnpj_tomador = declaracaoOrig.Tomador.IdentificacaoTomador.CpfCnpj.Item ?? "";
                        indPessoas = cpfCnpj_prestador.Equals(cpfCnpj_tomador) ? "0" : "1";
                    }

                    dest.infDPS.IBSCBS = new nfse_betha_DPS_v1_00.IBSCBS()
                    {
                        finNFSe = declaracaoOrig.IBSCBS.finNFSe,
                        indFinal = declaracaoOrig.IBSCBS.indFinal,
                        cIndOp = declaracaoOrig.IBSCBS.cIndOp,
                        tpOper = declaracaoOrig.IBSCBS.tpOper,
                        tpEnteGov = declaracaoOrig.IBSCBS.tpEnteGov,
                        xTpEnteGov = declaracaoOrig.IBSCBS.tpEnteGov,
                        indPessoas = indPessoas
                    };

                    if (declaracaoOrig.IBSCBS.dest != null)
                    {
                        dest.infDPS.IBSCBS.dest = new nfse_betha_DPS_v1_00.dest()
                        {
                            xNome = declaracaoOrig.IBSCBS.dest.xNome,
                            fone = declaracaoOrig.IBSCBS.dest.fone,
                            email = declaracaoOrig.IBSCBS.dest.email,
                        };

                        nfse_betha_DPS_v1_00.tcTipoDocumentoIdentificacao itemElementName = declaracaoOrig.IBSCBS.dest.ItemElementName;
                        // Exactly one of CPF, CNPJ, cNaoNIF or NIF is filled, according to the
                        // source choice; any other choice leaves all four empty.
                        switch (itemElementName)
                        {
                            case nfse_betha_DPS_v1_00.tcTipoDocumentoIdentificacao.CPF:
                                dest.infDPS.IBSCBS.dest.CPF = declaracaoOrig.IBSCBS.dest.Item;
                                break;
                            case nfse_betha_DPS_v1_00.tcTipoDocumentoIdentificacao.CNPJ:
                                dest.infDPS.IBSCBS.dest.CNPJ = declaracaoOrig.IBSCBS.dest.Item;
                                break;
                            case nfse_betha_DPS_v1_00.tcTipoDocumentoIdentificacao.cNaoNIF:
                                dest.infDPS.IBSCBS.dest.cNaoNIF = declaracaoOrig.IBSCBS.dest.Item;
                                break;
                            case nfse_betha_DPS_v1_00.tcTipoDocumentoIdentificacao.NIF:
                                dest.infDPS.IBSCBS.dest.NIF = declaracaoOrig.IBSCBS.dest.Item;
                                break;
                        }

                        if (declaracaoOrig.IBSCBS.dest.end != null)
                        {
                            dest.infDPS.IBSCBS.dest.end = new nfse_betha_DPS_v1_00.end()
                            {
                                xLgr = declaracaoOrig.IBSCBS.dest.end.xLgr,
                                nro = declaracaoOrig.IBSCBS.dest.end.nro,
                                xCpl = declaracaoOrig.IBSCBS.dest.end.xCpl,
                                xBairro = declaracaoOrig.IBSCBS.dest.end.xBairro
                            };

                            // The address choice Item1 carries a foreign address and Item a
                            // national one; each cast expects Item to hold the matching type.
                            if (declaracaoOrig.IBSCBS.dest.end.ItemElementName == tcEndChoice.Item1)
                            {
                                nfsetipos.tcEndExt endExtDest = (nfsetipos.tcEndExt)declaracaoOrig.IBSCBS.dest.end.Item;
                                dest.infDPS.IBSCBS.dest.end.endExt = new nfse_betha_DPS_v1_00.endExt()
                                {
                                    cPais = endExtDest.cPais,
                                    cEndPost = endExtDest.cEndPost,
                                    xCidade = endExtDest.xCidade,
                                    xEstProvReg = endExtDest.xEstProvReg
                                };
                            }
                            else if (declaracaoOrig.IBSCBS.dest.end.ItemElementName == tcEndChoice.Item)
                            {
                                tcEndNac endNac = (tcEndNac)declaracaoOrig.IBSCBS.dest.end.Item;
                                // The CEP is reduced to digits and padded to 8, so "12345-678"
                                // becomes "12345678".
                                dest.infDPS.IBSCBS.dest.end.endNac = new nfse_betha_DPS_v1_00.endNac()
                                {
                                    cMun = endNac.cMun,
                                    CEP = FormataNumero(endNac.CEP, 8, true)
                                };
                            }
                        }
                    }

                    // Only CST, cClassTrib and cCredPres are carried over, and only when the whole
                    // chain down to gIBSCBS exists.
                    if (declaracaoOrig.IBSCBS.valores != null && declaracaoOrig.IBSCBS.valores.trib != null && declaracaoOrig.IBSCBS.valores.trib.gIBSCBS != null)
                        dest.infDPS.IBSCBS.valores = new nfse_betha_DPS_v1_00.valores()
                        {
                            trib = new nfse_betha_DPS_v1_00.trib()
                            {
                                gIBSCBS = new nfse_betha_DPS_v1_00.gIBSCBS()
                                {
                                    CST = declaracaoOrig.IBSCBS.valores.trib.gIBSCBS.CST,
                                    cClassTrib = declaracaoOrig.IBSCBS.valores.trib.gIBSCBS.cClassTrib,
                                    cCredPres = declaracaoOrig.IBSCBS.valores.trib.gIBSCBS.cCredPres
                                }
                            }
                        };
                }

                // The PIS/COFINS group is added when either amount is positive. CST "00" to "09"
                // maps to the enum member with the same number.
                if (declaracaoOrig.Servico.Valores.ValorPis > 0 ||
                    declaracaoOrig.Servico.Valores.ValorCofins > 0)
                {
                    dest.infDPS.valores.trib.tribFed.piscofins = new TCTribOutrosPisCofins();

                    string cst = orig.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Servico.CST;
                    switch (cst)
                    {
                        case "00":
                            dest.infDPS.valores.trib.tribFed.piscofins.CST = TSTipoCST.Item00;
                            break;
                        case "01":
                            dest.infDPS.valores.trib.tribFed.piscofins.CST = TSTipoCST.Item01;
                            break;
                        case "02":
                            dest.infDPS.valores.trib.tribFed.piscofins.CST = TSTipoCST.Item02;
                            break;
                        case "03":
                            dest.infDPS.valores.trib.tribFed.piscofins.CST = TSTipoCST.Item03;
                            break;
                        case "04":
                            dest.infDPS.valores.trib.tribFed.piscofins.CST = TSTipoCST.Item04;
                            break;
                        case "05":
                            dest.infDPS.valores.trib.tribFed.piscofins.CST = TSTipoCST.Item05;
                            break;
                        case "06":
                            dest.infDPS.valores.trib.tribFed.piscofins.CST = TSTipoCST.Item06;
                            break;
                        case "07":
                            dest.infDPS.valores.trib.tribFed.piscofins.CST = TSTipoCST.Item07;
                            break;
                        case "08":
                            dest.infDPS.valores.trib.tribFed.piscofins.CST = TSTipoCST.Item08;
                            break;
                        case "09":
                            dest.infDPS.valores.trib.tribFed.piscofins.CST = TSTipoCST.Item09;
                            break;
                        // e o código de CST não foi informado, assume-se o valor original do código da base Item0 para = CST 01
                        default:
                            dest.infDPS.valores.trib.tribFed.piscofins.CST = TSTipoCST.Item01;
                            break;
                    }

                    // tpRetPisCofins "1" in any case selects Item1 and any other value selects
                    // Item2; the field must not be null.
                    dest.infDPS.valores.trib.tribFed.piscofins.tpRetPisCofins =
                        (orig.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Servico.tpRetPisCofins.Equals("1", StringComparison.OrdinalIgnoreCase) ? TSTipoRetPISCofins.Item1 : TSTipoRetPISCofins.Item2);
                    dest.infDPS.valores.trib.tribFed.piscofins.tpRetPisCofinsSpecified = true;


                    // With calculaPisCofins set to "sim", the amounts are computed from
                    // ValorServicos at fixed rates of 0.65% and 3%. For 1234.56 that gives vPis
                    // 8.02 (from 8.02464) and vCofins 37.04 (from 37.0368). Otherwise the rates
                    // are still written as text, but the amounts are ValorPis and ValorCofins as
                    // given.
                    if (FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "calculaPisCofins").Equals("sim", StringComparison.OrdinalIgnoreCase))
                    {
                        dest.infDPS.valores.trib.tribFed.piscofins.vBCPisCofins = declaracaoOrig.Servico.Valores.ValorServicos.ToString().Replace(",", ".");

                        dest.infDPS.valores.trib.tribFed.piscofins.pAliqPis = "0.65";
                        decimal nValorPis = declaracaoOrig.Servico.Valores.ValorServicos * (0.65m / 100);
                        // "#0.00" rounds to two places and keeps at least one integer digit, so
                        // 0.5 prints as "0.50"; the Replace handles a comma decimal separator.
                        dest.infDPS.valores.trib.tribFed.piscofins.vPis = nValorPis.ToString("#0.00").Replace(",", ".");

                        dest.infDPS.valores.trib.tribFed.piscofins.vBCPisCofins = declaracaoOrig.Servico.Valores.ValorServicos.ToString().Replace(",", ".");

                        dest.infDPS.valores.trib.tribFed.piscofins.pAliqCofins = "3.00";
                        decimal nValorCofins = declaracaoOrig.Servico.Valores.ValorServicos * (3m / 100);
                        dest.infDPS.valores.trib.tribFed.piscofins.vCofins = nValorCofins.ToString("#0.00").Replace(",", ".");

                    }
                    else
                    {
                        dest.infDPS.valores.trib.tribFed.piscofins.vBCPisCofins
                                    = declaracaoOrig.Servico.Valores.ValorServicos.ToString().Replace(",", ".");

                        dest.infDPS.valores.trib.tribFed.piscofins.pAliqPis = "0.65";
                        dest.infDPS.valores.trib.tribFed.piscofins.vPis = declaracaoOrig.Servico.Valores.ValorPis.ToString().Replace(",", ".");

                        dest.infDPS.valores.trib.tribFed.piscofins.vBCPisCofins
                                   = declaracaoOrig.Servico.Valores.ValorServicos.ToString().Replace(",", ".");

                        dest.infDPS.valores.trib.tribFed.piscofins.pAliqCofins = "3.00";
                        dest.infDPS.valores.trib.tribFed.piscofins.vCofins = declaracaoOrig.Servico.Valores.ValorCofins.ToString().Replace(",", ".");
                    }
                }

                dest.infDPS.valores.trib.totTrib = new TCTribTotal();
                // Simples optants (sndNac 2 or 3) get monetary totals. The federal total sums PIS,
                // COFINS, INSS, IR and CSLL, for example 6.50 + 30 + 15 + 10 = "61.50"; the state
                // total is fixed at "0.00" and the municipal total is ValorIss. Non-optants send
                // the indicator Item0 instead.
                if (sndNac == 2 || sndNac == 3)
                {
                    TCTribTotalMonet trbTotalMonet = new TCTribTotalMonet();
                    trbTotalMonet.vTotTribFed = (declaracaoOrig.Servico.Valores.ValorPis +
                            declaracaoOrig.Servico.Valores.ValorCofins + declaracaoOrig.Servico.Valores.ValorInss +
                             declaracaoOrig.Servico.Valores.ValorIr + declaracaoOrig.Servico.Valores.ValorCsll).ToString("#0.00").Replace(",", ".");
                    trbTotalMonet.vTotTribEst = "0.00";
                    trbTotalMonet.vTotTribMun = declaracaoOrig.Servico.Valores.ValorIss.ToString("#0.00").Replace(",", ".");

                    dest.infDPS.valores.trib.totTrib.Item = trbTotalMonet;
                }
                else
                {
                    dest.infDPS.valores.trib.totTrib.Item = TSTipoIndTotTrib.Item0;
                }
            }
            return dest;
        }

        //http://stackoverflow.com/questions/5045848/how-to-convert-enumeration-value-to-string  converter para string comparável como em Enum.parse

        private TSUF selecionaTuf_NFSe(string uf)
        {
            //http://stackoverflow.com/questions/2931282/use-of-c-sharp-switch-to-set-value-and-int-data-type
            switch (uf.ToUpper())
            {
                // The comparison runs on the upper-cased input, so "sc" and "SC" both give
                // TSUF.SC; a null uf throws at ToUpper.
                case "AC":
                    return TSUF.AC;
                case "AL":
                    return TSUF.AL;
                case "AM":
                    return TSUF.AM;
                case "AP":
                    return TSUF.AP;
                case "BA":
                    return TSUF.BA;
                case "CE":
                    return TSUF.CE;
                case "DF":
                    return TSUF.DF;
                case "ES":
                    return TSUF.ES;
                case "GO":
                    return TSUF.GO;
                case "MA":
                    return TSUF.MA;
                case "MG":
                    return TSUF.MG;
                case "MS":
                    return TSUF.MS;
                case "MT":
                    return TSUF.MT;
                case "PA":
                    return TSUF.PA;
                case "PB":
                    return TSUF.PB;
                case "PE":
                    return TSUF.PE;
                case "PI":
                    return TSUF.PI;
                case "PR":
                    return TSUF.PR;
                case "RJ":
                    return TSUF.RJ;
                case "RN":
                    return TSUF.RN;
                case "RO":
                    return TSUF.RO;
                case "RR":
                    return TSUF.RR;
                case "RS":
                    return TSUF.RS;
                case "SC":
                    return TSUF.SC;
                case "SE":
                    return TSUF.SE;
                case "SP":
                    return TSUF.SP;
                case "TO":
                    return TSUF.TO;
                // Any code not listed, such as "EX" or an empty string, falls back to TO rather
                // than failing.
                default:
                    return TSUF.TO;
            }
        }

        /// <summary>
        /// Reverse of the string overload: each listed TSUF member returns its two-letter code and
        /// an unlisted value returns "". The two are not exact inverses, because unknown text maps
        /// to TO while TO maps back to "TO".
        /// </summary>
        private string selecionaTuf_NFSe(TSUF tsUf)
        {
            switch (tsUf)
            {
                case TSUF.AC:
                    return "AC";
                case TSUF.AL:
                    return "AL";
                case TSUF.AM:
                    return "AM";
                case TSUF.AP:
                    return "AP";
                case TSUF.BA:
                    return "BA";
                case TSUF.CE:
                    return "CE";
                case TSUF.DF:
                    return "DF";
                case TSUF.ES:
                    return "ES";
                case TSUF.GO:
                    return "GO";
                case TSUF.MA:
                    return "MA";
                case TSUF.MG:
                    return "MG";
                case TSUF.MS:
                    return "MS";
                case TSUF.MT:
                    return "MT";
                case TSUF.PA:
                    return "PA";
                case TSUF.PB:
                    return "PB";
                case TSUF.PE:
                    return "PE";
                case TSUF.PI:
                    return "PI";
                case TSUF.PR:
                    return "PR";
                case TSUF.RJ:
                    return "RJ";
                case TSUF.RN:
                    return "RN";
                case TSUF.RO:
                    return "RO";
                case TSUF.RR:
                    return "RR";
                case TSUF.RS:
                    return "RS";
                case TSUF.SC:
                    return "SC";
                case TSUF.SE:
                    return "SE";
                case TSUF.SP:
                    return "SP";
                case TSUF.TO:
                    return "TO";
                default:
                    return "";
            }
        }        

        /// <summary>
        /// Builds the typed cancellation event for layout 1.00 with sequence "001". The event id is
        /// "EVT" + key + "101101" + sequence and the request id is "PRE" + key + "101101001". The
        /// reason is Item01 with its text when CodigoCancelamento is 1, and Item02 otherwise. The
        /// timestamp is local time with offset, and Ambiente must not be null because it is
        /// compared without a fallback.
        /// </summary>
        public nfse_betha_eventos.nfse_betha_eventos_v1_00.TCEvento ConverteCancelarNfseEnvioV100(BeltaroCancelarNfseEnvio orig, string chave)
        {
            string dataHora = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");

            var evento100 = new nfse_betha_eventos.nfse_betha_eventos_v1_00.TCEvento();
            evento100.infEvento = new nfse_betha_eventos.nfse_betha_eventos_v1_00.TCInfEvento();
            evento100.infEvento.pedRegEvento = new nfse_betha_eventos.nfse_betha_eventos_v1_00.TCPedRegEvt();
            evento100.infEvento.pedRegEvento.infPedReg = new nfse_betha_eventos.nfse_betha_eventos_v1_00.TCInfPedReg();

            evento100.versao = "1.01";
            evento100.infEvento.ambGer = nfse_betha_eventos.nfse_betha_eventos_v1_00.TSAmbGeradorEvt.SefinNacional;
            evento100.infEvento.verAplic = "1.00";
            evento100.infEvento.nSeqEvento = "001";
            evento100.infEvento.dhProc = dataHora;

            evento100.infEvento.pedRegEvento.versao = "1.01";
            evento100.infEvento.pedRegEvento.infPedReg.tpAmb = orig.Ambiente.Equals("p", StringComparison.OrdinalIgnoreCase) ? nfse_betha_eventos.nfse_betha_eventos_v1_00.TSTipoAmbiente.Item1 : nfse_betha_eventos.nfse_betha_eventos_v1_00.TSTipoAmbiente.Item2;
            evento100.infEvento.nDFe = "0";

            evento100.infEvento.Id = "EVT" + chave + "101101" + evento100.infEvento.nSeqEvento;
            evento100.infEvento.pedRegEvento.infPedReg.Id = "PRE" + chave + "101101001";

            evento100.infEvento.pedRegEvento.infPedReg.chNFSe = chave;
            evento100.infEvento.pedRegEvento.infPedReg.nPedRegEvento = "001";

            var cpfCnpj = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj;
            evento100.infEvento.pedRegEvento.infPedReg.Item = cpfCnpj.Item;
            // A CNPJ document maps to CNPJAutor, and any other choice maps to CPFAutor.
            evento100.infEvento.pedRegEvento.infPedReg.ItemElementName = cpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.CNPJ ? nfse_betha_eventos.nfse_betha_eventos_v1_00.ItemChoiceType.CNPJAutor : nfse_betha_eventos.nfse_betha_eventos_v1_00.ItemChoiceType.CPFAutor;

            evento100.infEvento.pedRegEvento.infPedReg.dhEvento = dataHora;
            evento100.infEvento.pedRegEvento.infPedReg.verAplic = "1.00";

            var tE101101 = new nfse_betha_eventos.nfse_betha_eventos_v1_00.TE101101()
            {
                xDesc = nfse_betha_eventos.nfse_betha_eventos_v1_00.TE101101XDesc.CancelamentodeNFSe,
                cMotivo = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.CodigoCancelamento == 1 ? nfse_betha_eventos.nfse_betha_eventos_v1_00.TSCodJustCanc.Item01 : nfse_betha_eventos.nfse_betha_eventos_v1_00.TSCodJustCanc.Item02,
                xMotivo = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.CodigoCancelamento == 1 ? "1 - Erro na Emissão" : "2 - Serviço não Prestado",
            };

            evento100.infEvento.pedRegEvento.infPedReg.Item1 = tE101101;

            return evento100;
        }

        /// <summary>
        /// Same mapping for layout 1.01, with these differences: both ids end in "101101" with no
        /// sequence appended, there is no nPedRegEvento, and nDFSe takes the place of nDFe.
        /// </summary>
        public nfse_betha_eventos.nfse_betha_eventos_v1_01.TCEvento ConverteCancelarNfseEnvioV101(BeltaroCancelarNfseEnvio orig, string chave)
        {
            string dataHora = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            var evento101 = new nfse_betha_eventos.nfse_betha_eventos_v1_01.TCEvento();
            evento101.infEvento = new nfse_betha_eventos.nfse_betha_eventos_v1_01.TCInfEvento();
            evento101.infEvento.pedRegEvento = new nfse_betha_eventos.nfse_betha_eventos_v1_01.TCPedRegEvt();
            evento101.infEvento.pedRegEvento.infPedReg = new nfse_betha_eventos.nfse_betha_eventos_v1_01.TCInfPedReg();

            evento101.versao = "1.01";
            evento101.infEvento.ambGer = nfse_betha_eventos.nfse_betha_eventos_v1_01.TSAmbGeradorEvt.SefinNacional;
            evento101.infEvento.verAplic = "1.00";
            evento101.infEvento.nSeqEvento = "001";
            evento101.infEvento.dhProc = dataHora;

            evento101.infEvento.pedRegEvento.versao = "1.01";
            evento101.infEvento.pedRegEvento.infPedReg.tpAmb = orig.Ambiente.Equals("p", StringComparison.OrdinalIgnoreCase) ? nfse_betha_eventos.nfse_betha_eventos_v1_01.TSTipoAmbiente.Item1 : nfse_betha_eventos.nfse_betha_eventos_v1_01.TSTipoAmbiente.Item2;
            evento101.infEvento.nDFSe = "0";

            evento101.infEvento.Id = "EVT" + chave + "101101";
            evento101.infEvento.pedRegEvento.infPedReg.Id = "PRE" + chave + "101101";

            evento101.infEvento.pedRegEvento.infPedReg.chNFSe = chave;

            var cpfCnpj = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj;
            evento101.infEvento.pedRegEvento.infPedReg.Item = cpfCnpj.Item;
            evento101.infEvento.pedRegEvento.infPedReg.ItemElementName = cpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.CNPJ ? nfse_betha_eventos.nfse_betha_eventos_v1_01.ItemChoiceType.CNPJAutor : nfse_betha_eventos.nfse_betha_eventos_v1_01.ItemChoiceType.CPFAutor;

            evento101.infEvento.pedRegEvento.infPedReg.dhEvento = dataHora;
            evento101.infEvento.pedRegEvento.infPedReg.verAplic = "1.00";

            var tE101101 = new nfse_betha_eventos.nfse_betha_eventos_v1_01.TE101101()
            {
                xDesc = nfse_betha_eventos.nfse_betha_eventos_v1_01.TE101101XDesc.CancelamentodeNFSe,
                cMotivo = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.CodigoCancelamento == 1 ? nfse_betha_eventos.nfse_betha_eventos_v1_01.TSCodJustCanc.Item01 : nfse_betha_eventos.nfse_betha_eventos_v1_01.TSCodJustCanc.Item02,
                xMotivo = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.CodigoCancelamento == 1 ? "1 - Erro na Emissão" : "2 - Serviço não Prestado",
            };

            evento101.infEvento.pedRegEvento.infPedReg.Item1 = tE101101;

            return evento101;
        }

        /// <summary>
        /// Posts the SOAP text as UTF-8 and returns the whole reply body. The client certificate is
        /// attached only for https URLs, and the operation name is sent in quotes in both the
        /// SOAPAction and Operation headers. GetResponse throws WebException on an HTTP error
        /// status; it is not caught here, so it reaches the calling Beltaro* method.
        /// </summary>
        private string Transmite(string url, X509Certificate2 certificado, string operacao, string soap)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            if (url.ToLower().StartsWith("https"))
            {
                request.ClientCertificates.Add(certificado);
            }
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers.Add("SOAPAction", "\"" + operacao + "\"");
            request.Headers.Add("Operation", "\"" + operacao + "\"");

            UTF8Encoding encoding = new UTF8Encoding();
            byte[] bytes = encoding.GetBytes(soap);
            // ContentLength is the byte count of the UTF-8 text, not its character count; accented
            // characters make the two differ.
            request.ContentLength = bytes.Length;
            Stream stream = request.GetRequestStream();
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();

            var res = request.GetResponse();
            StreamReader sr = new StreamReader(res.GetResponseStream());
            string resposta = sr.ReadToEnd();
            sr.Close();
            return resposta;
        }

        /// <summary>
        /// Performs a GET and returns the body as text. A WebException is logged, and if it carries
        /// a response, that error body is returned instead, so callers get server error text the
        /// same way as success text. Without a response the result is "".
        /// </summary>
        private string TransmiteGET(string url, X509Certificate2 certificado)
        {
            string output = "";
            Log.WriteLine("Operacao: " + url);
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);

                if (url.ToLower().StartsWith("https") && certificado != null)
                {
                    request.ClientCertificates.Add(certificado);
                }

                request.Method = "GET";
                request.ContentType = "application/json";

                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    if (request.HaveResponse)
                    {
                        if (response != null)
                        {
                            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                            {
                                output = reader.ReadToEnd();
                            }
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                Log.WriteLine("ERRO: " + ex.ToString());

                if (ex.Response != null)
                {
                    using (HttpWebResponse err = (HttpWebResponse)ex.Response)
                    {
                        using (StreamReader reader = new StreamReader(err.GetResponseStream()))
                        {
                            output = reader.ReadToEnd();
                        }
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Downloads by GET. On success the body is copied to a fixed file under lotes and "" is
        /// returned; a WebException that carries a response returns the error body as text.
        /// </summary>
        private string TransmiteGetPdf(string url, X509Certificate2 certificado)
        {
            string output = "";
            Log.WriteLine("Operacao: " + url);
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);

                if (url.ToLower().StartsWith("https") && certificado != null)
                {
                    
                }

                request.Method = "GET";
                request.ContentType = "application/pdf";

                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    if (request.HaveResponse)
                    {
                        if (response != null)
                        {
                            System.IO.Stream receiveStream = response.GetResponseStream();

                            System.IO.FileStream File;
                            File = new System.IO.FileStream("lotes/aki222x.pdf", System.IO.FileMode.Create);

                            response.GetResponseStream().CopyTo(File);
                            byte[] WriteData = new Byte[File.Length];

                            File.Read(WriteData, 0, WriteData.Length);
                            File.Write(WriteData, 0, WriteData.Length);
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                Log.WriteLine("ERRO: " + ex.ToString());

                if (ex.Response != null)
                {
                    using (HttpWebResponse err = (HttpWebResponse)ex.Response)
                    {
                        using (StreamReader reader = new StreamReader(err.GetResponseStream()))
                        {
                            output = reader.ReadToEnd();
                        }
                    }
                }
            }
            return output;
        }
        
        /// <summary>
        /// Decompresses a GZip byte array and decodes the result as UTF-8; input that is not GZip
        /// data makes the GZipStream throw.
        /// </summary>
        private string Unzip(byte[] bytes)
        {
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(msi, CompressionMode.Decompress))
                {
                    gs.CopyTo(mso);
                }
                var text = Encoding.UTF8.GetString(mso.ToArray());
                return text;
            }
        }

        /// <summary>
        /// Combines folder and name, and throws UnauthorizedAccessException unless the full path is
        /// the folder itself or lies beneath it; the check ignores case and trailing separators.
        /// With pasta "controle", the name "x.1.1" passes, while "..\x" resolves beside controle
        /// and throws. The relative combined path is what gets returned, so it still depends on the
        /// current directory.
        /// </summary>
        private static string CaminhoNaPasta(string pasta, string nome)
        {
            string caminho = Path.Combine(pasta, nome);
            string baseCompleta = Path.GetFullPath(pasta).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string completo = Path.GetFullPath(caminho).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // The separator is appended before StartsWith so that a sibling such as "controle2" is
            // not accepted as being inside "controle".
            if (!completo.Equals(baseCompleta, StringComparison.OrdinalIgnoreCase) &&
                !completo.StartsWith(baseCompleta + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("Caminho fora da pasta " + pasta + ": " + nome);
            return caminho;
        }

        /// <summary>
        /// Stores the DPS id in lotes/&lt;cnpj&gt;/&lt;numero&gt;.&lt;serie&gt;.&lt;tipo&gt;,
        /// creating the CNPJ folder if needed and overwriting any existing file. SelecionaChaveDPS
        /// reads the same name back.
        /// </summary>
        private void SalvaArquivoConsultaRps_ChaveDPS(string ID,
                                                    string cnpj,
                                                    tcIdentificacaoRps rps)
        {
            // caminhoCache is itself checked against lotes, and the file name is then checked
            // against caminhoCache.
            string caminhoCache = CaminhoNaPasta("lotes", cnpj);
            if (!Directory.Exists(caminhoCache))
            {
                Directory.CreateDirectory(caminhoCache);
            }

            string fileName = CaminhoNaPasta(caminhoCache, rps.Numero + "." + rps.Serie + "." + rps.Tipo);
            StreamWriter sw = new StreamWriter(fileName);
            sw.WriteLine(ID);
            sw.Close();
        }

        /// <summary>
        /// Reads the DPS id for an RPS from the file written by SalvaArquivoConsultaRps_ChaveDPS.
        /// Number, series and type are used untrimmed, as on the writing side, so they must match
        /// exactly. The backslash between the CNPJ and the file name acts as a directory separator
        /// on Windows. Logs and returns "" when the file does not exist.
        /// </summary>
        private string SelecionaChaveDPS(BeltaroConsultarNfseRpsEnvio envio)
        {
            string nomeArquivo = CaminhoNaPasta("lotes",
                envio.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.Item + @"\"
                + envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero + "."
                + envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Serie + "."
                + envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Tipo);

            if (!File.Exists(nomeArquivo))
            {
                Log.WriteLine("ERRO: arquivo \"" + nomeArquivo + "\" contendo a chave do DPS não encontrado");
                return "";
            }
            System.IO.StreamReader sr = new System.IO.StreamReader(nomeArquivo);
            // Only the first line is returned, without its line break.
            var conteudo = sr.ReadLine();
            sr.Close();
            return conteudo;
        }

        /// <summary>
        /// Fetches a note by access key with a GET to &lt;url&gt;/nfse/&lt;key&gt;, adding the
        /// slash only when it is missing. When the JSON reply contains nfseXmlGZipB64, that value
        /// is Base64-decoded, gunzipped and deserialized into TCNFSe, and resposta is left holding
        /// the decompressed XML. Otherwise null is returned and resposta keeps the raw reply.
        /// </summary>
        private TCNFSe ConsultaChaveAcessoNFSe(string url, string chaveAcessoNFSe,
                                              X509Certificate2 certificado,
                                              ref string resposta)
        {
            Log.WriteLine("plugin_betha_rtc ConsultaChaveAcessoNFSe " + VersaoFormatada());
            
            if(!url.EndsWith("/"))
            {
                url += "/";
            }

            url += "nfse/" + chaveAcessoNFSe;

            resposta = TransmiteGET(url, certificado);

            Log.WriteLine("RESPOSTA \n" + resposta);

            // The substring test alone decides the path; a reply that names the field without a
            // usable value still enters this branch and fails in FromBase64String or Unzip.
            if (resposta.Contains("nfseXmlGZipB64"))
            {
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(ChaveAcesso));
                MemoryStream stream = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(resposta));
                ChaveAcesso ca = (ChaveAcesso)ser.ReadObject(stream);

                byte[] txtGzip = Convert.FromBase64String(ca.getNfseXmlGZipB64());
                resposta = Unzip(txtGzip);

                Log.WriteLine("nota: \n" + resposta);

                // The XML is written back into a MemoryStream because XmlSerializer is given a
                // stream here; 512000 is only the starting capacity.
                Stream str = new MemoryStream(512000);
                byte[] contentBytes = System.Text.Encoding.UTF8.GetBytes(resposta);
                str.Write(contentBytes, 0, contentBytes.Length);
                str.Seek(0, SeekOrigin.Begin);

                XmlSerializer xmlSerializer = new XmlSerializer(typeof(TCNFSe));
                var nfse = (TCNFSe)xmlSerializer.Deserialize(str);

                return nfse;
            }

            return null;
        }

        /// <summary>
        /// Logs selected IBS/CBS value fields for diagnostics and changes nothing. It steps into
        /// gCompraGov and total only when each is non-null, but reads gIBS and gIBSUF without
        /// checks, so those must exist whenever IBSCBSTot does.
        /// </summary>
        private void ImprimeNovasTagsValorIBSCBS(tcInfDeclaracaoPrestacaoServico declaracaoOrig)
        {
            if (declaracaoOrig.IBSCBS != null && declaracaoOrig.IBSCBS.valores != null && declaracaoOrig.IBSCBS.valores.trib != null)
            {
                if (declaracaoOrig.IBSCBS.valores.trib.gCompraGov != null)
                {
                    var gCompraGov = declaracaoOrig.IBSCBS.valores.trib.gCompraGov;
                    if (gCompraGov.tpEnteGov != null)
                        Log.WriteLine("declaracaoOrig.IBSCBS.valores.trib.gCompraGov.tpEnteGov " + declaracaoOrig.IBSCBS.valores.trib.gCompraGov.tpEnteGov);

                    if (gCompraGov.pRedutor != null)
                        Log.WriteLine("declaracaoOrig.IBSCBS.valores.trib.gCompraGov.pRedutor " + declaracaoOrig.IBSCBS.valores.trib.gCompraGov.pRedutor);

                    if (gCompraGov.tpOperGov != null)
                        Log.WriteLine("declaracaoOrig.IBSCBS.valores.trib.gCompraGov.tpOperGov " + declaracaoOrig.IBSCBS.valores.trib.gCompraGov.tpOperGov);
                }

                if (declaracaoOrig.IBSCBS.valores.trib.total != null)
                {
                    var total = declaracaoOrig.IBSCBS.valores.trib.total;
                    if (total.IBSCBSTot != null)
                    {
                        var ibscbsTot = total.IBSCBSTot;
                        if (ibscbsTot != null)
                        {
                            Log.WriteLine("ibscbsTot.vBCIBSCBS " + ibscbsTot.vBCIBSCBS);

                            Log.WriteLine("ibscbsTot.gIBS.gIBSUF.vDevTrib " + ibscbsTot.gIBS.gIBSUF.vDevTrib);
                            Log.WriteLine("ibscbsTot.gIBS.gIBSUF.vIBSUF " + ibscbsTot.gIBS.gIBSUF.vIBSUF);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Logs cClassTrib for each service complement that has an IBSCBS block;
        /// ComplementoServicos must not be null.
        /// </summary>
        private void ImprimeNovasTagsServicoIBSCBS(BeltaroEnviarLoteRpsEnvio envio)
        {
            for (int x = 0; x < envio.ComplementoServicos.Length; x++)
            {
                var servicos = envio.ComplementoServicos[x].Servico;

                if (servicos.IBSCBS != null)
                {
                    Log.WriteLine("servicos.IBSCBS.cClassTrib " + servicos.IBSCBS.cClassTrib);
                }
            }
        }

        /// <summary>
        /// A value longer than 9 characters loses its first four characters and then its leading
        /// zeros, so "999900000123" becomes "123". Shorter values are returned unchanged, and an
        /// all-zero remainder gives "".
        /// </summary>
        private string FormataNumero(string psnumero)
        {
            if (psnumero.Length > 9)
            {
                string tmp = psnumero.Substring(4).TrimStart(new char[] { '0' });
                return tmp;
            }
            else
                return psnumero;
        }

        /// <summary>
        /// Shortcut for left-padding with zeros.
        /// </summary>
        private string FormataNumero(string psnumero, int tamanho)
        {
            return FormataNumero(psnumero, tamanho, true);
        }

        /// <summary>
        /// Strips every non-digit, pads to tamanho and keeps only the first tamanho characters.
        /// ("14.01", 6) gives "001401", and ("1234567890", 6) gives "123456".
        /// </summary>
        private string FormataNumero(string psnumero, int tamanho, bool zeroEsq)
        {
            string retorno = Regex.Replace(psnumero, "[^0-9]*", "").PadLeft(tamanho, '0');

            retorno = (zeroEsq) ? retorno.PadLeft(tamanho, '0') : retorno.PadRight(tamanho, '0');

            if (retorno.Length > tamanho)
                retorno = retorno.Substring(0, tamanho);

            return retorno;
        }

        #endregion

    }
}
