/*
 * Read-only result view model for a pending-items query. It has nothing to project and always
 * reports valid. PreencherResposta copies the Z-reduction ECF answers from the response and
 * flattens the Pendencias of every stock answer into one sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias;

namespace Otus.Modulo.GestaoArquivosPafEcf.ViewModels
{
    public class GestaoArquivoConsultaPendenciasViewModel : ViewModelDtoBase<ArquivoEstoque>
    {
        public override void ProjectedAsViewModel()
        {
        }

        public override bool Valido
        {
            get
            {
                return true;
            }
        }

        public IEnumerable<RespostaEcf> ReducoesZ
        {
            get { return this.GetProperty(() => ReducoesZ); }
            set { this.SetProperty(() => ReducoesZ, value); }
        }

        public IEnumerable<Pendencia> Estoques
        {
            get { return this.GetProperty(() => Estoques); }
            set { this.SetProperty(() => Estoques, value); }
        }

        public void PreencherResposta(RespostaConsultarPendenciasContribuinte resposta)
        {
            // A null response, or a null RespostaReducaoZ or RespostaEstoques, throws
            // NullReferenceException here.
            this.ReducoesZ = resposta.RespostaReducaoZ.RespostasEcf;
            // SelectMany is deferred, so the flat list is rebuilt from the response on each
            // enumeration. A null Pendencias list inside any answer throws only when the sequence
            // is enumerated.
            this.Estoques = resposta.RespostaEstoques.RespostasEstoque.SelectMany(x=> x.Pendencias);
        }
    }
}
