/*
 * Collects vehicle data through chained Setar calls and builds one of two VeiculoBase subtypes in
 * Criar. The flag from SetarIsVeiculoTracao picks the result: true yields a VeiculoTracao carrying
 * the drivers, false yields a Reboque carrying the port scheduling code. Data the chosen type does
 * not take is ignored, and anything never set is passed as null. The Setar calls may come in any
 * order, and each Criar call builds a new object from the current fields.
 */
namespace MelriRa.Domain.Main.Factories.Movimentacoes
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
    using System.Collections.Generic;

    public class VeiculoFactory
    {
        private Veiculo _veiculo;
        private Proprietario _proprietario;
        private string _codigoAgendamentoPorto;
        private IEnumerable<Condutor> _condutores;
        /// <summary>
        /// Defaults to false, so a factory that never calls SetarIsVeiculoTracao builds a Reboque.
        /// </summary>
        private bool _isVeiculoTracao;

        public virtual VeiculoFactory SetarIsVeiculoTracao(bool isVeiculoTracao)
        {
            _isVeiculoTracao = isVeiculoTracao;

            return this;
        }

        public virtual VeiculoFactory SetarVeiculo(Veiculo veiculo)
        {
            _veiculo = veiculo;

            return this;
        }

        public virtual VeiculoFactory SetarProprietario(Proprietario proprietario)
        {
            _proprietario = proprietario;

            return this;
        }

        public virtual VeiculoFactory SetarCodigoAgendamentoPorto(string codigoAgendamentoPorto)
        {
            _codigoAgendamentoPorto = codigoAgendamentoPorto;

            return this;
        }

        public virtual VeiculoFactory SetarCondutores(IEnumerable<Condutor> condutores)
        {
            _condutores = condutores;

            return this;
        }

        /// <summary>
        /// For example, SetarIsVeiculoTracao(true) with drivers set returns a VeiculoTracao, and
        /// any port code that was set is dropped; with false, the drivers are dropped instead.
        /// </summary>
        public virtual VeiculoBase Criar()
        {
            if (_isVeiculoTracao)
            {
                return new VeiculoTracao(_veiculo, _proprietario, _condutores);
            }
            else
            {
                return new Reboque(_veiculo, _proprietario, _codigoAgendamentoPorto);
            }
        }
    }
}
