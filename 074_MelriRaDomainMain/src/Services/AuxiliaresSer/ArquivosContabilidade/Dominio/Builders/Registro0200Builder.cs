/*
 * Converts a set of chart-of-accounts entries into Registro0200 records and hands them, as one
 * list, to the shared accounting file held by the ArquivoDominioBuilder singleton. The caller sets
 * the entries through Criar and ComPlanosContaContabeis before calling CriarRegistro0200, and the
 * builder holds no other state.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PlanoContasContabeis;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro0200Builder
    {
        private Registro0200Builder()
        {
            // Construtor padrão
        }

        private Registro0200Builder(IEnumerable<PlanoContaContabil> planoscontacontabeis)
        {
            /// Construtor da Classe
            this.PlanosContaContabeis = planoscontacontabeis;
        }

        /// <summary>
        /// Returns a new builder sharing the same sequence reference as this one.
        /// </summary>
        protected virtual Registro0200Builder Build()
        {
            return new Registro0200Builder(this.PlanosContaContabeis);
        }

        /// Retorna uma nova instância
        public static Registro0200Builder Criar()
        {
            return new Registro0200Builder();
        }

        /// Informar os Planos de Contas Contábeis 
        public virtual Registro0200Builder ComPlanosContaContabeis(IEnumerable<PlanoContaContabil> planoscontacontabeis)
        {
            this.PlanosContaContabeis = planoscontacontabeis;
            return this.Build();
        }

        public virtual IEnumerable<PlanoContaContabil> PlanosContaContabeis { get; protected set; }
        
        /// Cria um objeto do Registro 0200
        public virtual void CriarRegistro0200()
        {
            // Each entry yields exactly one record, in source order, and ToList enumerates the
            // sequence once here. A null sequence makes Select throw, and an empty one gives an
            // empty list. The classification, the DLPA, DOAR and DRE relationship codes and the
            // deactivation date are always null. Status comes from Ativo: true gives "A", false
            // gives "I".
            List<Registro0200> registro0200 = this.PlanosContaContabeis.Select(planoConta => Registro0200.Criar()
                .ComCodigoReduzido(planoConta.Codigo)
                .ComClassificacaoContabil(null).ComCodigoRelacionamentoDlpa(null).ComCodigoRelacionamentoDoar(null)
                .ComCodigoRelacionamentoDre(null).ComDataCadastro(planoConta.DataInclusao)
                .ComDataInativacao(null).ComDescricao(planoConta.Descricao)
                .ComTipoAnaliticoSintetico(planoConta.Indicador)
                .ComSituacao(planoConta.Ativo ? "A" : "I")).ToList();

            // The whole list goes to the file in a single call, unlike Registro0160, which is
            // added one record at a time.
            ArquivoDominioBuilder.GetInstance().GetArquivo().ComRegistro0200(registro0200); // Adicionar ao Arquivo Contabilidade
        }
    }
}
