/*
 * Edits a CT-e correction letter by listing the XML groups and fields of the CT-e information
 * class, letting the user pick a group, a field, an item number and a new value, and collecting
 * the resulting corrections. ProjectedAsViewModel must run before use. It builds the
 * group-to-field map by reflection over the standard or the OS InfCte type, chosen by Dto.IsCteOs,
 * wires group selection to refill the field list, and loads the existing corrections. The add and
 * remove commands edit Correcoes, whose change event keeps TemItens current, and AtualizarDto
 * writes the active flag and the corrections back to the DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.CartasCorrecao
{
    public class CartaCorrecaoCTeViewModel : ViewModelAtivoBase<CartaCorrecaoCTeDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Maps each XML group element name to the element names of its editable fields;
        /// ObterGrupos builds it and the group-selection handler reads it.
        /// </summary>
        IDictionary<string, IEnumerable<string>> _grupos;
        private IDisposable _disposable;

        /// <summary>
        /// Creates no commands, so AdicionarCommand and RemoverCommand stay null when this
        /// constructor is used.
        /// </summary>
        public CartaCorrecaoCTeViewModel() { }

        public CartaCorrecaoCTeViewModel(CartaCorrecaoCTeDto dto) : base(dto)
        {
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            RemoverCommand = new DelegateCommand<object>(Remover, PodeRemover);
        }

        public Lista<string> Grupos { get; set; }
        public Lista<string> Campos { get; set; }

        public string Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public int NumeroItem
        {
            get { return GetProperty(() => NumeroItem); }
            set { SetProperty(() => NumeroItem, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            // Created before the group subscription below, whose handler clears and refills it.
            Campos = new Lista<string>();
            _grupos = ObterGrupos(Dto.IsCteOs ? typeof(MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCte) : typeof(MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCte));

            Grupos = new Lista<string>();
            Grupos.Adicionar(_grupos.Keys);
            _disposable = Grupos.WhenAlterouItemSelecionado.Subscribe(grupo =>
                                                                     {
                                                                         Campos.Limpar();
                                                                         Campos.Adicionar(_grupos[grupo]);
                                                                         Campos.PosicionarNoPrimeiro();
                                                                     });
            Grupos.PosicionarNoPrimeiro();

            // These removals act only on the fields loaded at this point; when another group is
            // selected, the handler above refills Campos from _grupos without them.
            Campos.Remover("CFOP");
            Campos.Remover("cMunIni");

            Correcoes = new Lista<CorrecaoCTeDto>();
            // The handler is attached before the existing corrections are added, so TemItens
            // follows every later change; TemItens is also set directly from the DTO below.
            Correcoes.AlterouEvent += CorrecoesOnAlterouEvent;
            Correcoes.Adicionar(Dto.Correcoes);
            Correcoes.PosicionarNoPrimeiro();

            TemItens = Dto.Correcoes.Any();
        }

        private void CorrecoesOnAlterouEvent(object sender, IEnumerable<CorrecaoCTeDto> correcoes)
        {
            TemItens = correcoes.Any();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoCartaCorrecao = dto as CartaCorrecaoCTeDto;
            // Returns without changes when dto is not a CartaCorrecaoCTeDto.
            if (dtoCartaCorrecao.IsNull()) return;
            dtoCartaCorrecao.Ativo = Ativo;
            dtoCartaCorrecao.Correcoes = Correcoes.Itens;
            base.AtualizarDto(ref dtoCartaCorrecao);
        }

        [Valid]
        public Lista<CorrecaoCTeDto> Correcoes { get; set; }

        public bool TemItens
        {
            get { return GetProperty(() => TemItens); }
            set { SetProperty(() => TemItens, value); }
        }

        public ICommand AdicionarCommand { get; set; }

        public ICommand RemoverCommand { get; set; }

        private bool PodeAdicionar()
        {
            // Adding is allowed only when Valor has non-whitespace text; group, field and item
            // number are not checked.
            return !string.IsNullOrWhiteSpace(Valor);
        }

        private void Adicionar()
        {
            Correcoes.Adicionar(new CorrecaoCTeDto
                                {
                                    GrupoAlterado = Grupos.ItemSelecionado,
                                    CampoAlterado = Campos.ItemSelecionado,
                                    ValorAlterado = Valor,
                                    NroItemAlterado = NumeroItem
                                });
            // Clearing Valor makes PodeAdicionar false again until a new value is typed.
            NumeroItem = 0;
            Valor = string.Empty;
        }

        private bool PodeRemover(object obj)
        {
            // Removal needs a CorrecaoCTeDto as the command parameter; null or any other object
            // disables the command.
            return obj.IsNotNull() && obj is CorrecaoCTeDto;
        }

        private void Remover(object obj)
        {
            Correcoes.Remover(obj as CorrecaoCTeDto);
        }

        public IFormulario CriarFormulario()
        {
            return new CartaCorrecaoCTeFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Cartas de correção CTe";
        }

        public string ToTituloFicha()
        {
            return "Carta de correção CTe";
        }

        /// <summary>
        /// Recursively walks tipo. Each public property with XmlElement attributes whose type comes
        /// from the DFe assembly becomes a group keyed by its element name. That group's fields are
        /// the element names of the type's XmlElement properties whose types are outside that
        /// assembly. The field list is a lazy LINQ query, evaluated only when Campos enumerates it.
        /// </summary>
        private IDictionary<string, IEnumerable<string>> ObterGrupos(Type tipo)
        {
            var result = new Dictionary<string, IEnumerable<string>>();
            foreach (var propertyInfo in tipo.GetProperties())
            {
                var attributes = propertyInfo.GetCustomAttributes(typeof(System.Xml.Serialization.XmlElementAttribute)).ToListEmptyWhenNull();
                if (attributes.Any() && propertyInfo.PropertyType.Assembly.FullName.Contains("MelriRa.Infrastructure.Crosscutting.DFe"))
                {
                    foreach (var attribute in attributes)
                    {
                        var info = propertyInfo.PropertyType.GetProperties().Where(x => !x.PropertyType.Assembly.FullName.Contains("MelriRa.Infrastructure.Crosscutting.DFe") && x.GetCustomAttributes(typeof(System.Xml.Serialization.XmlElementAttribute)).Any()).SelectMany(x => x.GetCustomAttributes(typeof(System.Xml.Serialization.XmlElementAttribute)).Select(i => i.To<System.Xml.Serialization.XmlElementAttribute>().ElementName));
                        result.Add(attribute.To<System.Xml.Serialization.XmlElementAttribute>().ElementName, info);

                        // Nested groups are merged in, and a key already present gets the parent
                        // element name as a prefix. For example, when a property carries element
                        // names A and B and its type yields group x, the pass for A adds x and the
                        // pass for B adds B_x. Dictionary.Add throws if the prefixed key or the
                        // group's own name already exists.
                        foreach (var keyValuePair in ObterGrupos(propertyInfo.PropertyType))
                        {
                            result.Add(result.ContainsKey(keyValuePair.Key) ? string.Format("{0}_{1}", attribute.To<System.Xml.Serialization.XmlElementAttribute>().ElementName, keyValuePair.Key) : keyValuePair.Key, keyValuePair.Value);
                        }
                    }
                }
            }
            return result;
        }

        public override void Dispose()
        {
            // Assumes ProjectedAsViewModel has run, since otherwise Correcoes, _disposable, Grupos
            // and Campos are null here; the handler is detached before its list is disposed.
            Correcoes.AlterouEvent -= CorrecoesOnAlterouEvent;
            Correcoes.Dispose();
            _disposable.Dispose();
            Grupos.Dispose();
            Campos.Dispose();
            base.Dispose();
        }
    }
}
