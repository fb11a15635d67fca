/*
 * Prescriber document type for the health ministry registration, listed under Codigo 21.
 * Prescriber code 5 selects it through DocumentosPrescritor.Obter, and its UF is required.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class RMS : DocumentoPrescritor
    {
        public override string Descricao
        {
            get { return "RMS - Registro Único do Ministério da Saúde"; }
        }

        public override Type ViewModel
        {
            get { return typeof(DocumentoValidaUFViewModel); }
        }

        public override int Codigo => 21;

        public override int CodigoDocumentoPrescritor => 5;
    }
}
