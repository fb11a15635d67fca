/*
 * Prescriber document type for veterinary registration, listed under Codigo 15. Prescriber code 3
 * selects it through DocumentosPrescritor.Obter, and its UF is required.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class CRMV : DocumentoPrescritor
    {
        public override string Descricao
        {
            get { return "CRMV - Conselho Regional de Medicina Veterinária"; }
        }

        public override Type ViewModel
        {
            get { return typeof(DocumentoValidaUFViewModel); }
        }

        public override int Codigo => 15;

        public override int CodigoDocumentoPrescritor => 3;
    }
}
