/*
 * A Referenciada that identifies a note by Numero, Modelo, Serie, SiglaUf, Cpf, Ie and an
 * AnoMesEmissao DateTime, all fixed at construction through private setters.
 */
using System;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Referenciadas
{
    public class NfpReferenciada : Referenciada
    {
        public NfpReferenciada(string numero, string modelo, string serie, string siglaUf, string cpf, string ie, DateTime anoMesEmissao)
        {
            Numero = numero;
            Modelo = modelo;
            Serie = serie;
            SiglaUf = siglaUf;
            Cpf = cpf;
            Ie = ie;
            AnoMesEmissao = anoMesEmissao;
            // ChaveAcesso has no constructor parameter and starts empty, and nothing in the class
            // sets it afterwards.
            ChaveAcesso = string.Empty;
        }

        public string Numero { get; private set; }
        public string Modelo { get; private set; }
        public string Serie { get; private set; }
        public string SiglaUf { get; private set; }
        public string Cpf { get; private set; }
        public string Ie { get; private set; }
        public DateTime AnoMesEmissao { get; private set; }
        public string ChaveAcesso { get; private set; }
    }
}
