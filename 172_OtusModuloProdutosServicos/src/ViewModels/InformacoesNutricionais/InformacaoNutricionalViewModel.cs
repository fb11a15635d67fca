/*
 * Edits a nutritional information record as a view model over InformacaoNutricionalDto.
 * ProjectedAsViewModel copies the DTO into bindable properties and builds three selectable lists
 * of name/value pairs from enums, each positioned on the value the DTO holds. AtualizarDto copies
 * the properties and the lists' selected values back into a DTO of the same type. Because the
 * lists exist only after projection, ProjectedAsViewModel must run before AtualizarDto. The view
 * model also supplies its own form and the list and record titles.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.InformacoesNutricionais;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.InformacoesNutricionais
{
    /// <summary>
    /// Implements the principal, title, DTO and base view model interfaces; the two constructors
    /// differ only in whether a DTO is handed to the base.
    /// </summary>
    public class InformacaoNutricionalViewModel : ViewModelAtivoBase<InformacaoNutricionalDto>, IViewModelPrincipal, IViewModelTitulo, IViewModelDtoBase, IViewModelBase
    {
        public InformacaoNutricionalViewModel()
        {
        }

        public InformacaoNutricionalViewModel(InformacaoNutricionalDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// With AllowEmptyStrings false, null, empty and whitespace-only text all fail validation
        /// and show this message.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public int QuantidadePorcao
        {
            get { return GetProperty(() => QuantidadePorcao); }
            set { SetProperty(() => QuantidadePorcao, value); }
        }

        /// <summary>
        /// Choices for the serving unit, filled with every UnidadePorcao member by
        /// ProjectedAsViewModel; as a plain auto-property it is null until that method runs, and
        /// assigning it makes no SetProperty call.
        /// </summary>
        public Lista<KeyValuePair<string, UnidadePorcao>> UnidadesPorcao { get; set; }

        public int ParteInteiraMedidaCaseira
        {
            get { return GetProperty(() => ParteInteiraMedidaCaseira); }
            set { SetProperty(() => ParteInteiraMedidaCaseira, value); }
        }

        /// <summary>
        /// Built and read back the same way as UnidadesPorcao, for ParteDecimalMedidaCaseira
        /// values.
        /// </summary>
        public Lista<KeyValuePair<string, ParteDecimalMedidaCaseira>> PartesDecimaisMedidaCaseira { get; set; }

        /// <summary>
        /// Built and read back the same way as UnidadesPorcao, for MedidaCaseira values.
        /// </summary>
        public Lista<KeyValuePair<string, MedidaCaseira>> MedidasCaseiras { get; set; }

        /// <summary>
        /// Held as an int while the nutrient amounts below are decimal, so this value carries no
        /// fraction.
        /// </summary>
        public int ValorEnergetico
        {
            get { return GetProperty(() => ValorEnergetico); }
            set { SetProperty(() => ValorEnergetico, value); }
        }

        public decimal Carboidratos
        {
            get { return GetProperty(() => Carboidratos); }
            set { SetProperty(() => Carboidratos, value); }
        }

        public decimal Proteinas
        {
            get { return GetProperty(() => Proteinas); }
            set { SetProperty(() => Proteinas, value); }
        }

        public decimal GordurasTotais
        {
            get { return GetProperty(() => GordurasTotais); }
            set { SetProperty(() => GordurasTotais, value); }
        }

        public decimal GordurasSaturadas
        {
            get { return GetProperty(() => GordurasSaturadas); }
            set { SetProperty(() => GordurasSaturadas, value); }
        }

        public decimal GordurasTrans
        {
            get { return GetProperty(() => GordurasTrans); }
            set { SetProperty(() => GordurasTrans, value); }
        }

        public decimal FibraAlimentar
        {
            get { return GetProperty(() => FibraAlimentar); }
            set { SetProperty(() => FibraAlimentar, value); }
        }

        public decimal Sodio
        {
            get { return GetProperty(() => Sodio); }
            set { SetProperty(() => Sodio, value); }
        }

        public decimal AcucaresTotais
        {
            get { return GetProperty(() => AcucaresTotais); }
            set { SetProperty(() => AcucaresTotais, value); }
        }

        public decimal AcucaresAdicionados
        {
            get { return GetProperty(() => AcucaresAdicionados); }
            set { SetProperty(() => AcucaresAdicionados, value); }
        }

        public decimal Lactose
        {
            get { return GetProperty(() => Lactose); }
            set { SetProperty(() => Lactose, value); }
        }

        public decimal Galactose
        {
            get { return GetProperty(() => Galactose); }
            set { SetProperty(() => Galactose, value); }
        }

        public int PorcoesPorEmbalagem
        {
            get { return GetProperty(() => PorcoesPorEmbalagem); }
            set { SetProperty(() => PorcoesPorEmbalagem, value); }
        }

        /// <summary>
        /// Only stored and copied both ways here; nothing in this class computes
        /// PorcoesPorEmbalagem from it.
        /// </summary>
        public bool CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem
        {
            get { return GetProperty(() => CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem); }
            set { SetProperty(() => CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem, value); }
        }

        /// <summary>
        /// These three flags are stored as given; none is derived here from AcucaresAdicionados,
        /// GordurasSaturadas or Sodio.
        /// </summary>
        public bool AltoEmAcucarAdicionado
        {
            get { return GetProperty(() => AltoEmAcucarAdicionado); }
            set { SetProperty(() => AltoEmAcucarAdicionado, value); }
        }

        public bool AltoEmGorduraSaturada
        {
            get { return GetProperty(() => AltoEmGorduraSaturada); }
            set { SetProperty(() => AltoEmGorduraSaturada, value); }
        }

        public bool AltoEmSodio
        {
            get { return GetProperty(() => AltoEmSodio); }
            set { SetProperty(() => AltoEmSodio, value); }
        }

        /// <summary>
        /// Creates all three lists anew on every call, so a repeated call drops any selection made
        /// in them and positions them again from the DTO.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            QuantidadePorcao = Dto.QuantidadePorcao;
            UnidadesPorcao = new Lista<KeyValuePair<string, UnidadePorcao>>();
            // HelperEnum supplies the enum's name/value pairs, and Posicionar then gets a
            // predicate matching the pair whose Value equals the DTO's stored member.
            UnidadesPorcao.Adicionar(HelperEnum.ObterParDeValores<UnidadePorcao>());
            UnidadesPorcao.Posicionar(a => a.Value.Equals(Dto.UnidadePorcao));
            ParteInteiraMedidaCaseira = Dto.ParteInteiraMedidaCaseira;
            PartesDecimaisMedidaCaseira = new Lista<KeyValuePair<string, ParteDecimalMedidaCaseira>>();
            PartesDecimaisMedidaCaseira.Adicionar(HelperEnum.ObterParDeValores<ParteDecimalMedidaCaseira>());
            PartesDecimaisMedidaCaseira.Posicionar(a => a.Value.Equals(Dto.ParteDecimalMedidaCaseira));
            MedidasCaseiras = new Lista<KeyValuePair<string, MedidaCaseira>>();
            MedidasCaseiras.Adicionar(HelperEnum.ObterParDeValores<MedidaCaseira>());
            MedidasCaseiras.Posicionar(a => a.Value.Equals(Dto.MedidaCaseira));
            ValorEnergetico = Dto.ValorEnergetico;
            Carboidratos = Dto.Carboidratos;
            Proteinas = Dto.Proteinas;
            GordurasTotais = Dto.GordurasTotais;
            GordurasSaturadas = Dto.GordurasSaturadas;
            GordurasTrans = Dto.GordurasTrans;
            FibraAlimentar = Dto.FibraAlimentar;
            Sodio = Dto.Sodio;
            AcucaresTotais = Dto.AcucaresTotais;
            AcucaresAdicionados = Dto.AcucaresAdicionados;
            Lactose = Dto.Lactose;
            Galactose = Dto.Galactose;
            PorcoesPorEmbalagem = Dto.PorcoesPorEmbalagem;
            CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem = Dto.CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem;
            AltoEmAcucarAdicionado = Dto.AltoEmAcucarAdicionado;
            AltoEmGorduraSaturada = Dto.AltoEmGorduraSaturada;
            AltoEmSodio = Dto.AltoEmSodio;
        }

        /// <summary>
        /// When dto is null or not an InformacaoNutricionalDto, the as cast yields null and the
        /// method returns without changing anything or calling the base.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoLocal = dto as InformacaoNutricionalDto;
            if (HelperObject.IsNull(dtoLocal))
            {
                return;
            }
            dtoLocal.Ativo = Ativo;
            dtoLocal.Descricao = Descricao;
            dtoLocal.QuantidadePorcao = QuantidadePorcao;
            // Reads the current selection of each list, which needs the lists built by
            // ProjectedAsViewModel first, or the access fails on a null list.
            dtoLocal.UnidadePorcao = UnidadesPorcao.ItemSelecionado.Value;
            dtoLocal.ParteInteiraMedidaCaseira = ParteInteiraMedidaCaseira;
            dtoLocal.ParteDecimalMedidaCaseira = PartesDecimaisMedidaCaseira.ItemSelecionado.Value;
            dtoLocal.MedidaCaseira = MedidasCaseiras.ItemSelecionado.Value;
            dtoLocal.ValorEnergetico = ValorEnergetico;
            dtoLocal.Carboidratos = Carboidratos;
            dtoLocal.Proteinas = Proteinas;
            dtoLocal.GordurasTotais = GordurasTotais;
            dtoLocal.GordurasSaturadas = GordurasSaturadas;
            dtoLocal.GordurasTrans = GordurasTrans;
            dtoLocal.FibraAlimentar = FibraAlimentar;
            dtoLocal.Sodio = Sodio;
            dtoLocal.AcucaresTotais = AcucaresTotais;
            dtoLocal.AcucaresAdicionados = AcucaresAdicionados;
            dtoLocal.Lactose = Lactose;
            dtoLocal.Galactose = Galactose;
            dtoLocal.PorcoesPorEmbalagem = PorcoesPorEmbalagem;
            dtoLocal.CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem = CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem;
            dtoLocal.AltoEmAcucarAdicionado = AltoEmAcucarAdicionado;
            dtoLocal.AltoEmGorduraSaturada = AltoEmGorduraSaturada;
            dtoLocal.AltoEmSodio = AltoEmSodio;
            // The base update runs only after every field above is copied, and it receives the
            // typed local reference rather than dto.
            base.AtualizarDto(ref dtoLocal);
        }

        /// <summary>
        /// Builds the form over this view model's current Dto instance.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new InformacaoNutricionalFormulario(Dto);
        }

        /// <summary>
        /// Plural title for the list; ToTituloFicha gives the singular one for a single record.
        /// </summary>
        public string ToTituloLista()
        {
            return "Informações nutricionais";
        }

        public string ToTituloFicha()
        {
            return "Informação nutricional";
        }
    }
}
