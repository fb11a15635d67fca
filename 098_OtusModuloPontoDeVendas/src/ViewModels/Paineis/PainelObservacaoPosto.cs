/*
 * Collects the customer and vehicle or machine details for a sale and turns them into an
 * observation for the fiscal document. The constructor builds every input item once and adds them
 * to Campos as nested combo boxes. Load fills those items from this panel's Consumidor or from the
 * consumer on PainelDocumentoFiscal, and rebuilds the plate list from the person's vehicles plus
 * an "Outra" entry. Selecting "Outra" shows a free-text plate field, and choosing the
 * machine/equipment type clears the plate. F2Method formats the plate, remembers the choice for
 * the next Load, hands the results to the document and totalization panels, and then goes back.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Linq;
using System.Threading;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    /// <summary>
    /// Through IPainelIndicaConsumidor a consumer can be handed in with IndicarConsumidor, which
    /// sets Consumidor and so triggers the subscription made in the constructor.
    /// </summary>
    public class PainelObservacaoPosto : PainelInteracao<PainelObservacaoPosto>,IPainelObservacao, IPainelIndicaConsumidor{

        /// <summary>
        /// This is the same selector that is given to the base class; Load uses it to read the
        /// consumer already set on PainelDocumentoFiscal.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;

        private readonly ItemInteracaoCnpjSemValidacao _cnpj;
        private readonly ItemInteracaoCpfSemValidacao _cpf;
        private readonly ItemInteracaoTexto _ie;
        private readonly ItemInteracaoComboBox _placa;
        private readonly ItemInteracaoDecimal _quilometragem;
        private readonly ItemInteracaoDecimal _horimetro;
        private readonly ItemInteracaoTexto _unidadeConsumidora;
        /// <summary>
        /// Not null only while the free-text plate field is in Campos, because RemoverCampoPlaca
        /// removes the field and sets this back to null.
        /// </summary>
        private ItemInteracaoTexto _outraPlaca;
        /// <summary>
        /// These two hold the plate chosen and the text typed at the last F2Method, so that
        /// PosicionarCampoPlaca can restore them after UnLoad; Limpar, ResetToDefault and
        /// LimparPlaca reset them.
        /// </summary>
        private string _placaSelecionada = string.Empty;
        private string _placaDigitada = string.Empty;

        /// <summary>
        /// Created on demand by CarregarDadosPessoa or AdicionarPlacaOutra and set to null by
        /// UnLoad, so each Load works with a fresh list.
        /// </summary>
        private Lista<IItemInteracao> _placas;
        private readonly Lista<IItemInteracao> _tiposVeiculo;
        private readonly ItemInteracaoComboBox _tipoDaPessoa;

        private readonly ItemInteracaoTexto _observacao;

        private readonly InteracaoComando<string> _interacaoCliente;

        private readonly ItemInteracaoComboBox _maquinaEquipamento;

        /// <summary>
        /// This constructor leaves every item null, while the other members use _cnpj,
        /// _tipoDaPessoa and the rest without checking, so they need the seletor constructor.
        /// </summary>
        public PainelObservacaoPosto() { }

        public PainelObservacaoPosto(Seletor<IPainel> seletor)
            : base(seletor)
        {
            _seletorDireito = seletor;

            _interacaoCliente = InteracaoComando<string>.Criar()
              .ComComando(new DevExpress.Mvvm.DelegateCommand(PesquisarPorConsumidor))
              .Build();

            _cnpj = ItemInteracaoBase<ItemInteracaoCnpjSemValidacao, Cnpj>.Criar()
                .ComDescricao("Cnpj")
                .Build();

            _cpf = ItemInteracaoBase<ItemInteracaoCpfSemValidacao, Cpf>.Criar()
                .ComDescricao("Cpf")
                .Build();

            // Whenever Consumidor is set to a non-null value, the fields are reloaded from its
            // Pessoa, on the synchronization context captured when the panel was built.
            WhenPropertyChanged.Where(property => property == "Consumidor").Select(evt => Consumidor)
                .Where(consumidor => consumidor != null).ObserveOn(SynchronizationContext.Current)
                .Subscribe(resultado => CarregarDadosPessoa(resultado.Pessoa));

            // Items are appended to Campos in this order: Cliente, Tipo da pessoa, Outras
            // informações, Tipo. The free-text plate field, when shown, goes after them.
            Campos.Add(
                ItemInteracaoBase<ItemInteracaoButtonEditConsumidor, InteracaoComando<string>>.Criar().ComDescricao("Cliente")
                    .ComValor(_interacaoCliente)
                    .Build());

            _ie = ItemInteracaoBase<ItemInteracaoTexto, string>.Criar()
               .ComDescricao("Inscrição estadual")
               .Build();

            var tiposPessoaJuridica = new Lista<IItemInteracao>();
            tiposPessoaJuridica.Adicionar(_cnpj, _ie);
            var pessoaJuridica = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                .ComDescricao("Jurídica")
                .ComValor(tiposPessoaJuridica)
                .Build();

            var tiposPessoaFisica = new Lista<IItemInteracao>();
            tiposPessoaFisica.Adicionar(_cpf);
            var pessoaFisica = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                .ComDescricao("Física")
                .ComValor(tiposPessoaFisica)
                .Build();

            var tipoDaPessoa = new Lista<IItemInteracao>();
            // Jurídica is added first and Física last, which is why PosicionarNoPrimeiro selects
            // CNPJ and IE and PosicionarNoUltimo selects CPF in Load and CarregarDadosPessoa.
            tipoDaPessoa.Adicionar(pessoaJuridica, pessoaFisica);

            _tipoDaPessoa = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                .ComDescricao("Tipo da pessoa")
                .ComValor(tipoDaPessoa)
                .Build();

            Campos.Add(_tipoDaPessoa);

            _observacao = ItemInteracaoBase<ItemInteracaoTexto, string>.Criar()
               .ComDescricao("Outras informações")
               .Build();

            Campos.Add(_observacao);

            _quilometragem = ItemInteracaoBase<ItemInteracaoDecimal, decimal>.Criar()
                .ComDescricao("Quilometragem")
                .Build();

            // Built without a value; it gets _placas only later, from AdicionarPlacaOutra or
            // CarregarDadosPessoa.
            _placa = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
               .ComDescricao("Placa")
               .Build();

            var tiposVeiculo = new Lista<IItemInteracao>();
            tiposVeiculo.Adicionar(_quilometragem, _placa);
            var veiculo = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                .ComDescricao("Veículo")
                .ComValor(tiposVeiculo)
                .Build();

            _unidadeConsumidora = ItemInteracaoBase<ItemInteracaoTexto, string>.Criar()
               .ComDescricao("Unidade consumidora")
               .Build();

            _horimetro = ItemInteracaoBase<ItemInteracaoDecimal, decimal>.Criar()
                .ComDescricao("Horímetro")
                .Build();

            var tiposMaquinaEquipamento = new Lista<IItemInteracao>();
            tiposMaquinaEquipamento.Adicionar(_unidadeConsumidora, _horimetro);
            _maquinaEquipamento = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                .ComDescricao("Máquina/Equipamento")
                .ComValor(tiposMaquinaEquipamento)
                .Build();

            _tiposVeiculo = new Lista<IItemInteracao>();
            _tiposVeiculo.Adicionar(veiculo, _maquinaEquipamento);
            // Switching Tipo to Máquina/Equipamento clears every trace of the plate through
            // TipoOnAlterouItemSelecionadoEvent.
            _tiposVeiculo.AlterouItemSelecionadoEvent += TipoOnAlterouItemSelecionadoEvent;

            Campos.Add(ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                .ComDescricao("Tipo")
                .ComValor(_tiposVeiculo)
                .Build());
        }

        private void PesquisarPorConsumidor()
        {
            // Runs from the button on the Cliente field and opens the consumer search panel in
            // this panel's place.
            Seletor.Selecionar<PainelBuscaConsumidorObservacaoPosto>();
        }

        public void IndicarConsumidor(ConsumidorLocal consumidorLocal)
        {
            Consumidor = consumidorLocal;
        }

        public ConsumidorLocal Consumidor
        {
            get => GetProperty(() => Consumidor);
            protected set => SetProperty(() => Consumidor, value);
        }


        public override void Load()
        {
            // The order of precedence is: first a Consumidor of this panel that has a Pessoa; then
            // no consumer on the document panel, which gives empty fields with the first person
            // type; then a document consumer whose Pessoa is a Consumidor, of which only its
            // document is used; otherwise the registered Pessoa is loaded.
            if (Consumidor?.Pessoa.IsNotNull() ?? false)
            {
                CarregarDadosPessoa(Consumidor.Pessoa);
            }
            else if (_seletorDireito.Get<PainelDocumentoFiscal>().Consumidor.IsNull())
            {
                AdicionarPlacaOutra();
                PosicionarCampoPlaca();
                _tipoDaPessoa.Valor.PosicionarNoPrimeiro();
            }else
            if (_seletorDireito.Get<PainelDocumentoFiscal>().Consumidor.Pessoa.Is<Consumidor>())
            {
                var consumidor = _seletorDireito.Get<PainelDocumentoFiscal>().Consumidor;

                // More than 11 characters after stripping picks CNPJ and the first person type,
                // while 11 or fewer picks CPF and the last type. For example, a length of 14 gives
                // CNPJ and a length of 11 gives CPF.
                if (consumidor.Documento.RemoveCaracteresAlfanumerico().Length > 11)
                {
                    _cnpj.Valor.Numero = consumidor.Documento;
                    _tipoDaPessoa.Valor.PosicionarNoPrimeiro();
                }
                else
                {
                    _cpf.Valor.Numero = consumidor.Documento;
                    _tipoDaPessoa.Valor.PosicionarNoUltimo();
                }

                AdicionarPlacaOutra();
                PosicionarCampoPlaca();
            }
            else
            {
                var pessoa = _seletorDireito.Get<PainelDocumentoFiscal>().Consumidor.Pessoa;
                CarregarDadosPessoa(pessoa);
            }
        }

        private void CarregarDadosPessoa(Pessoa pessoa)
        {
            // A null person leaves every field as it was.
            if (pessoa.IsNull()) return;

            if (pessoa.IsJuridica)
            {
                _cnpj.Valor.Numero = pessoa.CpfCnpjFormatado;
                _tipoDaPessoa.Valor.PosicionarNoPrimeiro();
            }
            else
            {
                _cpf.Valor.Numero = pessoa.CpfCnpjFormatado;
                _tipoDaPessoa.Valor.PosicionarNoUltimo();
            }

            // The person's name goes into the Cliente field's data, which F2Method later sends as
            // the company name.
            _interacaoCliente.ComDado(pessoa.Nome);
            _ie.Valor = pessoa.Carteira.Ie?.Numero ?? string.Empty;

            if (_placas.IsNull())
            {
                _placas = new Lista<IItemInteracao>();
            }
            // The handler is detached while the list is cleared and refilled and attached again
            // afterwards, so that repeated loads of the same list never attach it twice.
            _placas.AlterouItemSelecionadoEvent -= PlacaOutraOnAlterouItemSelecionadoEvent;
            _placas.Limpar();
            // Adds one text item per registered vehicle, using the plate as both its description
            // and its value.
            _placas.Adicionar(pessoa.Carteira.Veiculos.Select(x => ItemInteracaoBase<ItemInteracaoTexto, string>.Criar()
                .ComDescricao(x.Placa).ComValor(x.Placa)));
            _placas.AlterouItemSelecionadoEvent += PlacaOutraOnAlterouItemSelecionadoEvent;
            _placa.ComValor(_placas);
            AdicionarPlacaOutra();
            PosicionarCampoPlaca();
        }

        private void AdicionarPlacaOutra(){
            Campos.Remove(_placa);
            if (_placas.IsNull()) _placas = new Lista<IItemInteracao>();
            // "Outra" is added only when it is absent, so repeated loads do not duplicate it; it
            // ends up after the vehicle plates.
            if (!_placas.Existe(x => IsPlacaOutra(x as ItemInteracaoTexto)))
            {
                _placas.Adicionar(
                    ItemInteracaoBase<ItemInteracaoTexto, string>.Criar()
                        .ComDescricao("Outra").ComValor("Outra")
                );
            }
            _placa.ComValor(_placas);
        }

        /// <summary>
        /// Runs when a different plate is selected, showing the free-text field for "Outra" and
        /// hiding it for any other plate.
        /// </summary>
        private void PlacaOutraOnAlterouItemSelecionadoEvent(object sender, IItemInteracao itemInteracao)
        {
            var texto = itemInteracao as ItemInteracaoTexto;
            AdicionarRemoverCampoPlaca(texto);
        }

        /// <summary>
        /// True when the Tipo combo currently has the machine/equipment option selected.
        /// </summary>
        private bool IsMaquinaEquipamento => _tiposVeiculo?.ItemSelecionado == _maquinaEquipamento;

        private void TipoOnAlterouItemSelecionadoEvent(object sender, IItemInteracao itemInteracao)
        {
            // Only the machine/equipment option clears the plate; going back to Veículo leaves the
            // plate items unselected until the next positioning.
            if (_maquinaEquipamento == itemInteracao)
            {
                LimparPlaca();
            }
        }

        private void LimparPlaca()
        {
            _placaSelecionada = string.Empty;
            _placaDigitada = string.Empty;
            _outraPlaca?.Limpar();
            var placas = _placa?.Valor;
            if (placas.IsNotNull())
            {
                // With no plate selected, F2Method sends an empty plate for a machine.
                placas.ItemSelecionado = null;
            }
            RemoverCampoPlaca();
        }

        private void PosicionarCampoPlaca()
        {
            // For a vehicle this selects the first plate, then the remembered plate by its value,
            // syncs the free-text field, and puts back the typed text. For example, after an F2
            // with "Outra" and the text "ABC1234", "Outra" is selected again and the new field
            // gets "ABC1234".
            if (IsMaquinaEquipamento)
            {
                LimparPlaca();
            }
            else
            {
                _placa?.Valor?.PosicionarNoPrimeiro();
                if (!string.IsNullOrEmpty(_placaSelecionada))
                {
                    _placa?.Valor?.Posicionar(x => _placaSelecionada.Equals((x as ItemInteracaoTexto).Valor));
                }
                AtualizarCampoPlaca();
                if (_outraPlaca.IsNotNull() && !string.IsNullOrEmpty(_placaDigitada))
                {
                    _outraPlaca.Valor = _placaDigitada;
                }
            }

        }
        private void AtualizarCampoPlaca()
        {
            // Shows or hides the free-text field according to the plate that is selected now.
            AdicionarRemoverCampoPlaca(_placa?.Valor?.ItemSelecionado as ItemInteracaoTexto);
        }

        private void AdicionarRemoverCampoPlaca(ItemInteracaoTexto itemSelecionado)
        {
            if (!IsPlacaOutra(itemSelecionado))
            {
                RemoverCampoPlaca();
            }
            else
            {
                // If the field is already shown, it is kept as it is with its text; otherwise a
                // new empty field is created and appended.
                if (_outraPlaca.IsNotNull() && Campos.Contains(_outraPlaca)) return;
                _outraPlaca = ItemInteracaoBase<ItemInteracaoTexto, string>.Criar()
                    .ComDescricao("Placa").Build();
                Campos.Add(_outraPlaca);
            }
        }

        private void RemoverCampoPlaca()
        {
            Campos.Remove(_outraPlaca);
            _outraPlaca = null;
        }

        private static bool IsPlacaOutra(ItemInteracaoTexto item)
        {
            // Matches on either value or description, so an item that has only one of them set
            // still counts as "Outra".
            return "Outra".Equals(item?.Valor) || "Outra".Equals(item?.Descricao);
        }

        private void LimparPlacas()
        {
            if (_placas.IsNotNull())
            {
                _placas.AlterouItemSelecionadoEvent -= PlacaOutraOnAlterouItemSelecionadoEvent;
                _placas.Limpar();
            }
            _placas = null;
        }

        /// <summary>
        /// Removes the free-text field and drops the plate list, but keeps the remembered plate
        /// strings so that the next Load can restore them.
        /// </summary>
        public override void UnLoad()
        {
            RemoverCampoPlaca();
            LimparPlacas();
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }

        protected override void Limpar()
        {
            // Sets a fresh ConsumidorLocal and forgets the remembered plate before the base class
            // does its own clearing.
            Consumidor = ConsumidorLocal.Criar();
            _placaSelecionada = string.Empty;
            _placaDigitada = string.Empty;
            base.Limpar();
        }

        protected override void F2Method()
        {
            var placaSelecionada = _placa?.Valor?.ItemSelecionado as ItemInteracaoTexto;
            string placa;
            // A plate typed under "Outra" is sent exactly as typed, with no formatting.
            if (IsPlacaOutra(placaSelecionada))
            {
                placa = _outraPlaca?.Valor ?? string.Empty;
            }
            else
            {
                // A 7-character plate gets a hyphen after its third character and is upper-cased,
                // so "abc1234" becomes "ABC-1234". Any other length is only upper-cased, so
                // "abc-1234" becomes "ABC-1234".
                placa = string.IsNullOrEmpty(placaSelecionada?.Valor) ? string.Empty :
                    (placaSelecionada.Valor.Length == 7 ? placaSelecionada.Valor.Insert(3, "-") : placaSelecionada.Valor).ToUpper();
            }

            // These values are stored unformatted, so that PosicionarCampoPlaca can match them
            // against the item values on the next Load.
            _placaSelecionada = placaSelecionada?.Valor ?? string.Empty;
            _placaDigitada = IsPlacaOutra(placaSelecionada) ? _outraPlaca?.Valor ?? string.Empty : string.Empty;

            // The promotional message and the vehicle data get the same values; the message's
            // formatted text also becomes the observation of the pre-document.
            var observacaoPostoMensagemPromocional = ObservacaoPostoMensagemPromocional.Criar()
                .ComRazaoSocial(_interacaoCliente.Dado)
                .ComCnpj(_cnpj.Valor.Numero)
                .ComCpf(_cpf.Valor.Numero)
                .ComInscricaoEstadual(_ie.Valor)
                .ComPlaca(placa)
                .ComQuilometragem(_quilometragem.Valor)
                .ComUnidadeConsumidora(_unidadeConsumidora.Valor)
                .ComHorimetro(_horimetro.Valor)
                .ComObservacao(_observacao.Valor).Build();


            var dadosVeiculoMaquinaEquipamento = DadosVeiculoMaquinaEquipamentoFactory.Init()
                .SetarRazaoSocial(_interacaoCliente.Dado)
                .SetarCnpj(_cnpj.Valor.Numero)
                .SetarCpf(_cpf.Valor.Numero)
                .SetarHorimetro(_horimetro.Valor)
                .SetarInscricaoEstadual(_ie.Valor)
                .SetarPlaca(placa)
                .SetarQuilometragem(_quilometragem.Valor)
                .SetarUnidadeConsumidora(_unidadeConsumidora.Valor)
                .SetarObservacao(_observacao.Valor)
                .Criar();

            Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.SetarObservacao(observacaoPostoMensagemPromocional.TextoFormatado);
            Seletor.Get<PainelTotalizacaoBase>().AdicionarMensagemPromocional(observacaoPostoMensagemPromocional);
            Seletor.Get<PainelDocumentoFiscal>().IndicarDadosVeiculoMaquinaEquipamento(dadosVeiculoMaquinaEquipamento);
            // Returns only after the document and totalization panels have received the data.
            Seletor.Voltar();
        }

        public override string Titulo => "Informe as observações";

        /// <summary>
        /// Unlike Limpar, this also empties the customer name and each input item one by one, and
        /// drops the plate list with its handler.
        /// </summary>
        public void ResetToDefault()
        {
            Consumidor = ConsumidorLocal.Criar();
            _interacaoCliente.ComDado(string.Empty);
            _cnpj.Limpar();
            _cpf.Limpar();
            _ie.Limpar();
            _placa?.Limpar();
            _quilometragem.Limpar();
            _unidadeConsumidora.Limpar();
            _horimetro.Limpar();
            _outraPlaca?.Limpar();
            LimparPlacas();
            _placaSelecionada = string.Empty;
            _placaDigitada = string.Empty;

            _observacao.Limpar();
        }

    }
}
