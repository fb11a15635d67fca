/*
 * Pharmacy council registration type, sorted under Codigo 8. DocumentoValidaUFViewModel makes its
 * UF mandatory, and the factory takes the number and UF from Farmaceutico.Crf.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class CRF : TipoDocumento
    {
        public override string Descricao
        {
            get { return "CRF - Conselho Regional de Farmácia"; }
        }

        public override Type ViewModel
        {
            get { return typeof(DocumentoValidaUFViewModel); }
        }

        public override int Codigo => 8;
    }
}
