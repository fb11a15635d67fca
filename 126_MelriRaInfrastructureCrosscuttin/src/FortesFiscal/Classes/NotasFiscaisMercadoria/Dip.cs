/*
 * Builds and serializes a DIP record of eleven fields, from NumeroDocumentoImportacao and
 * DataRegistro through CnpjAdquirente and UfAdquirente. Criar returns an empty object. Each Com
 * method assigns to the receiving instance and returns a copy from Build. ObterLinha writes the
 * eleven fields in declaration order, mixing text, date, integer and amount formatters.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Dip : IRegistro
    {
        /// <summary>
        /// Properties are declared in the order that ObterLinha writes them and the constructor
        /// takes them; keep all three in step when adding one.
        /// </summary>
        public string NumeroDocumentoImportacao { get; protected set; }
        public DateTime DataRegistro { get; protected set; }
        public string LocalDesembaraco { get; protected set; }
        public string UfDesembaraco { get; protected set; }
        public DateTime DataDesembaraco { get; protected set; }
        public string CodigoExportador { get; protected set; }
        /// <summary>
        /// ViaTransporte and FormaIntermediacao are plain ints with no range check here. Whatever
        /// is passed goes through FormatarInteiro, including 0 when never set.
        /// </summary>
        public int ViaTransporte { get; protected set; }
        public decimal ValorAfrmm { get; protected set; }
        public int FormaIntermediacao { get; protected set; }
        public string CnpjAdquirente { get; protected set; }
        public string UfAdquirente { get; protected set; }

        private Dip(string numerodocumentoimportacao, DateTime dataregistro, string localdesembaraco, string ufdesembaraco, DateTime datadesembaraco, string codigoexportador, int viatransporte, decimal valorafrmm, int formaintermediacao, string cnpjadquirente, string ufadquirente)
        {
            NumeroDocumentoImportacao = numerodocumentoimportacao;
            DataRegistro = dataregistro;
            LocalDesembaraco = localdesembaraco;
            UfDesembaraco = ufdesembaraco;
            DataDesembaraco = datadesembaraco;
            CodigoExportador = codigoexportador;
            ViaTransporte = viatransporte;
            ValorAfrmm = valorafrmm;
            FormaIntermediacao = formaintermediacao;
            CnpjAdquirente = cnpjadquirente;
            UfAdquirente = ufadquirente;
        }

        private Dip()
        {
        }

        public string Tipo => "DIP";

        /// <summary>
        /// Text widths are NumeroDocumentoImportacao 12, LocalDesembaraco 60, UfDesembaraco 2,
        /// CodigoExportador 60, CnpjAdquirente 14 and UfAdquirente 2. The two dates use
        /// FormatarData, and ValorAfrmm uses FormatarNumerico with 2.
        /// </summary>
        public string ObterLinha()
        {
            return $@"{Tipo}{Formatos.FormatarAlfanumerico(NumeroDocumentoImportacao, 12)}{Formatos.FormatarData(DataRegistro)}{Formatos.FormatarAlfanumerico(LocalDesembaraco, 60)}" +
                $@"{Formatos.FormatarAlfanumerico(UfDesembaraco, 2)}{Formatos.FormatarData(DataDesembaraco)}{Formatos.FormatarAlfanumerico(CodigoExportador, 60)}" +
                $@"{Formatos.FormatarInteiro(ViaTransporte)}{Formatos.FormatarNumerico(ValorAfrmm, 2)}{Formatos.FormatarInteiro(FormaIntermediacao)}" +
                $@"{Formatos.FormatarAlfanumerico(CnpjAdquirente, 14)}{Formatos.FormatarAlfanumerico(UfAdquirente, 2)}";
        }

        protected Dip Build()
        {
            // Returns a new object with the current values. The instance that called Build keeps
            // them too, so the two objects differ only after later Com calls on one of them.
            return new Dip(NumeroDocumentoImportacao, DataRegistro, LocalDesembaraco, UfDesembaraco, DataDesembaraco, CodigoExportador, ViaTransporte, ValorAfrmm, FormaIntermediacao, CnpjAdquirente, UfAdquirente);
        }

        /// <summary>
        /// Starts with null strings, zero ints and amount, and DateTime.MinValue dates; ObterLinha
        /// still writes all of these if they are left unset.
        /// </summary>
        public static Dip Criar()
        {
            return new Dip();
        }

        public Dip ComNumeroDocumentoImportacao(string numerodocumentoimportacao)
        {
            NumeroDocumentoImportacao = numerodocumentoimportacao;
            return Build();
        }

        public Dip ComDataRegistro(DateTime dataregistro)
        {
            DataRegistro = dataregistro;
            return Build();
        }

        public Dip ComLocalDesembaraco(string localdesembaraco)
        {
            LocalDesembaraco = localdesembaraco;
            return Build();
        }

        public Dip ComUfDesembaraco(string ufdesembaraco)
        {
            UfDesembaraco = ufdesembaraco;
            return Build();
        }

        public Dip ComDataDesembaraco(DateTime datadesembaraco)
        {
            DataDesembaraco = datadesembaraco;
            return Build();
        }

        public Dip ComCodigoExportador(string codigoexportador)
        {
            CodigoExportador = codigoexportador;
            return Build();
        }

        public Dip ComViaTransporte(int viatransporte)
        {
            ViaTransporte = viatransporte;
            return Build();
        }

        public Dip ComValorAfrmm(decimal valorafrmm)
        {
            ValorAfrmm = valorafrmm;
            return Build();
        }

        public Dip ComFormaIntermediacao(int formaintermediacao)
        {
            FormaIntermediacao = formaintermediacao;
            return Build();
        }

        /// <summary>
        /// Stored exactly as passed. Nothing here strips punctuation or checks the length against
        /// the width 14 used in ObterLinha.
        /// </summary>
        public Dip ComCnpjAdquirente(string cnpjadquirente)
        {
            CnpjAdquirente = cnpjadquirente;
            return Build();
        }

        public Dip ComUfAdquirente(string ufadquirente)
        {
            UfAdquirente = ufadquirente;
            return Build();
        }
    }
}
