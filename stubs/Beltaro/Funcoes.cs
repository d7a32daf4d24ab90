// Stand-in for the host program's library Funcoes: its log, its standard answers and its readers of
// the configurador files and of the RPS complement fields carried in the request.
using System;
using System.IO;
using nfsecomum;

namespace Funcoes
{
    public static class Log
    {
        public static void WriteLine(string texto)
        {
            File.AppendAllText("plugin.log", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + texto + Environment.NewLine);
        }
    }

    public static class Rotinas
    {
        public static string OperacaoNaoImplementada(string operacao)
        {
            return "<ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Operação " + operacao
                 + " não implementada</Mensagem></MensagemRetorno></ListaMensagemRetorno>";
        }
    }

    public static class FunGenericas
    {
        public static string BuscaComplementosConfigurador(string cnpj, string campo)
        {
            string arquivo = Path.Combine("configurador", cnpj + ".ini");
            if (!File.Exists(arquivo))
                return "";
            foreach (string linha in File.ReadAllLines(arquivo))
            {
                int igual = linha.IndexOf('=');
                if (igual > 0 && linha.Substring(0, igual).Trim() == campo)
                    return linha.Substring(igual + 1).Trim();
            }
            return "";
        }

        public static string BuscaCampoComplementoRps(BeltaroEnviarLoteRpsEnvio envio, string campo, string numero, string serie, int tipo)
        {
            foreach (ComplementoRps complemento in envio.ComplementoRps ?? new ComplementoRps[0])
            {
                if (complemento.IdentificacaoRps.Numero != numero || complemento.IdentificacaoRps.Serie != serie
                    || complemento.IdentificacaoRps.Tipo != tipo)
                    continue;
                foreach (Campo c in complemento.Campo ?? new Campo[0])
                {
                    if (c.Nome == campo)
                        return c.Valor ?? "";
                }
            }
            return "";
        }
    }
}
