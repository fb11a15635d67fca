/*
 * Prescriber document type for dental registration, listed under Codigo 16. Prescriber code 4
 * selects it through DocumentosPrescritor.Obter, and its UF is required.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class CRO : DocumentoPrescritor
    {
        public override string Descricao
        {
            get { return "CRO - Conselho Regional de Odontologia"; }
        }

        public override Type ViewModel
        {
            get { return typeof(DocumentoValidaUFViewModel); }
        }

        public override int Codigo => 16;

        public override int CodigoDocumentoPrescritor => 4;
    }
}
