/*
 * Prescriber document type for medical registration, listed under Codigo 7. Prescriber code 1
 * selects it through DocumentosPrescritor.Obter, and its UF is required.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class CRM : DocumentoPrescritor
    {
        public override string Descricao
        {
            get { return "CRM - Conselho Regional de Medicina"; }
        }

        public override Type ViewModel
        {
            get { return typeof(DocumentoValidaUFViewModel); }
        }

        public override int Codigo => 7;

        public override int CodigoDocumentoPrescritor => 1;
    }
}
