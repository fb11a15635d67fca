/*
 * Document type for the road cargo carrier registration, sorted under Codigo 20 and edited with
 * DocumentoBaseViewModel.
 */
using System;
using DevExpress.Xpf.Editors;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class RNTRC : TipoDocumento
    {
        public override string Descricao
        {
            get { return "RNTRC - Registro Nacional de Transportadores Rodoviários de Carga"; }
        }

        public override Type ViewModel
        {
            get { return typeof(DocumentoBaseViewModel); }
        }

        public override int Codigo
        {
            get { return 20; }
        }

        public override MaskType TipoMascara => MaskType.Simple;

        /// <summary>
        /// Simple mask of eight 0 positions, so exactly eight digits are expected.
        /// </summary>
        public override string Mascara => "00000000";
    }
}
