/*
 * Carries one animal record: its own fields, its owner, its species and breed with lists of the
 * same types, its histories of weighings, vaccinations, consultations, prescriptions, printed
 * certificates and attachments, and read-only text built from them. Every reference field starts
 * as an empty value, an empty sequence or a Null-object instance such as PessoaDtoNull, and every
 * setter rejects null. Because of that, the derived properties (SexoToText, VacinaVencida,
 * VacinaVaiVencer, UltimoPesoToText, IdadeToText, NomeIdadeToText) read other members without null
 * checks. They are computed again on every read from the current clock and collections, so nothing
 * is cached.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using NullGuard;
    using Pessoas;
    using Infrastructure.Crosscutting.Enum;
    using Infrastructure.Crosscutting.Helper;

    #region AnimalDto

    /// <summary>
    /// Registers AnimalDtoNull with DataContractSerializer, so an instance of that subtype can be
    /// serialized and read back wherever an AnimalDto is declared.
    /// </summary>
    [KnownType(typeof(AnimalDtoNull))]
    public class AnimalDto : EntityPersonalizadoBaseDto
    {
        private string _nome = string.Empty;
        private byte[] _imagem = new byte[]{};
        /// <summary>
        /// The default owner is a PessoaDtoNull object, not null, so code can reach members of
        /// Proprietario on a new animal; setting the owner back to null throws instead of clearing
        /// it.
        /// </summary>
        private PessoaDto _proprietario = new PessoaDtoNull();
        private string _telefone = string.Empty;
        private string _observacao = string.Empty;
        private string _microchip = string.Empty;
        private EspecieAnimalDto _especieAnimal = new EspecieAnimalDtoNull();
        /// <summary>
        /// EspeciesAnimais, RacasAnimais, Anexos and AnexosExluidos are the only collection
        /// properties not marked virtual, so subclasses such as AnimalDtoNull cannot override them.
        /// </summary>
        private IEnumerable<EspecieAnimalDto> _especiesAnimais = Enumerable.Empty<EspecieAnimalDto>();
        private RacaAnimalDto _racaAnimal = new RacaAnimalDtoNull();
        private IEnumerable<RacaAnimalDto> _racasAnimais = Enumerable.Empty<RacaAnimalDto>();

        [AllowNull]
        public virtual string Nome
        {
            [return: AllowNull]
            get { return _nome; }
            set
            {
                // As in every reference setter here, null is refused before assignment, so Nome is
                // never null and ToText, NomeIdadeToText and similar text can use it directly.
                if (value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::Nome()' to null.");
                _nome = value;
            }
        }

        public virtual DateTime DataNascimento { get; set; } = DateTime.MinValue;

        public virtual GeneroAnimal Sexo { get; set; } = GeneroAnimal.Desconhecido;

        [AllowNull]
        public virtual byte[] Imagem
        {
            [return: AllowNull]
            get { return _imagem; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.Byte[] MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::Imagem()' to null.");
                _imagem = value;
            }
        }

        [AllowNull]
        public virtual PessoaDto Proprietario
        {
            [return: AllowNull]
            get { return _proprietario; }
            set
            {
                if(value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::Proprietario()' to null.");
                _proprietario = value;
            }
        }

        [AllowNull]
        public virtual string Telefone
        {
            [return: AllowNull]
            get { return _telefone; }
            set
            {
                if(value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::Telefone()' to null.");
                _telefone = value;
            }
        }

        [AllowNull]
        public virtual string Observacao
        {
            [return: AllowNull]
            get { return _observacao; }
            set
            {
                if(value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::Observacao()' to null.");
                _observacao = value;
            }
        }

        [AllowNull]
        public virtual string Microchip
        {
            [return: AllowNull]
            get { return _microchip; }
            set
            {
                if(value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::Microchip()' to null.");
                _microchip = value;
            }
        }

        [AllowNull]
        public virtual EspecieAnimalDto EspecieAnimal
        {
            [return: AllowNull]
            get { return _especieAnimal; }
            set
            {
                if(value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.Animais.EspecieAnimalDto MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::EspecieAnimal()' to null.");
                _especieAnimal = value;
            }
        }

        [AllowNull]
        public IEnumerable<EspecieAnimalDto> EspeciesAnimais
        {
            [return: AllowNull]
            get { return _especiesAnimais; }
            set
            {
                if(value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.Animais.EspecieAnimalDto> MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::EspeciesAnimais()' to null.");
                _especiesAnimais = value;
            }
        }

        [AllowNull]
        public virtual RacaAnimalDto RacaAnimal
        {
            [return: AllowNull]
            get { return _racaAnimal; }
            set
            {
                if(value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.Animais.RacaAnimalDto MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::RacaAnimal()' to null.");
                _racaAnimal = value;
            }
        }

        [AllowNull]
        public IEnumerable<RacaAnimalDto> RacasAnimais
        {
            [return: AllowNull]
            get { return _racasAnimais; }
            set
            {
                if(value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.Animais.RacaAnimalDto> MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::RacasAnimais()' to null.");
                _racasAnimais = value;
            }
        }

        /// <summary>
        /// The description comes from HelperEnum.RetornarDescricao for the current Sexo; if that
        /// returns null, reading this property throws InvalidOperationException instead of yielding
        /// null.
        /// </summary>
        [AllowNull]
        public virtual string SexoToText => HelperEnum.RetornarDescricao(Sexo)
            ?? throw new InvalidOperationException(
                "[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::SexoToText()' is null.");

        public virtual bool Castrado { get; set; }

        /// <summary>
        /// The field is typed as a sequence of PesagemDto but starts as an empty sequence of
        /// PesagemDtoNull; IEnumerable&lt;T&gt; covariance allows this, and either way it has no
        /// elements.
        /// </summary>
        private IEnumerable<PesagemDto> _pesagens = Enumerable.Empty<PesagemDtoNull>();
        [AllowNull]
        public virtual IEnumerable<PesagemDto> Pesagens
        {
            [return: AllowNull]
            get { return _pesagens; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.Animais.PesagemDto> MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::Pesagens()' to null.");
                _pesagens = value;
            }
        }

        private IEnumerable<VacinacaoDto> _vacinacoes = Enumerable.Empty<VacinacaoDtoNull>();
        [AllowNull]
        public virtual IEnumerable<VacinacaoDto> Vacinacoes
        {
            [return: AllowNull]
            get { return _vacinacoes; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.Animais.VacinacaoDto> MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::Vacinacoes()' to null.");
                _vacinacoes = value;
            }
        }

        private IEnumerable<ConsultaDto> _consultas = Enumerable.Empty<ConsultaDtoNull>();
        [AllowNull]
        public virtual IEnumerable<ConsultaDto> Consultas
        {
            [return: AllowNull]
            get { return _consultas; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.Animais.ConsultaDto> MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::Consultas()' to null.");
                _consultas = value;
            }
        }

        private IEnumerable<ReceituarioDto> _receituarios = Enumerable.Empty<ReceituarioDtoNull>();
        [AllowNull]
        public virtual IEnumerable<ReceituarioDto> Receituarios
        {
            [return: AllowNull]
            get { return _receituarios; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.Animais.ReceituarioDto> MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::Receituarios()' to null.");
                _receituarios = value;
            }
        }

        private IEnumerable<ImpressoAtestadoDto> _impressos = Enumerable.Empty<ImpressoAtestadoDtoNull>();
        [AllowNull]
        public virtual IEnumerable<ImpressoAtestadoDto> Impressos
        {
            [return: AllowNull]
            get { return _impressos; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.Animais.ImpressoAtestadoDto> MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::Impressos()' to null.");
                _impressos = value;
            }
        }

        /// <summary>
        /// Anexos and AnexosExluidos are separate, independent sequences; both start empty, and
        /// nothing here moves items between them.
        /// </summary>
        private IEnumerable<AnexoAnimalDto> _anexos = Enumerable.Empty<AnexoAnimalDto>();
        [AllowNull]
        public IEnumerable<AnexoAnimalDto> Anexos
        {
            [return: AllowNull]
            get { return _anexos; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.Animais.AnexoAnimalDto> MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::Anexos()' to null.");
                _anexos = value;
            }
        }

        private IEnumerable<AnexoAnimalDto> _anexosExluidos = Enumerable.Empty<AnexoAnimalDto>();
        [AllowNull]
        public IEnumerable<AnexoAnimalDto> AnexosExluidos
        {
            [return: AllowNull]
            get { return _anexosExluidos; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.Animais.AnexoAnimalDto> MelriRa.Application.Main.Dto.Cadastros.Animais.AnimalDto::AnexosExluidos()' to null.");
                _anexosExluidos = value;
            }
        }

        /// <summary>
        /// Maps Vivo to "Sim" or "Não", so it always returns one of those two strings.
        /// </summary>
        [AllowNull]
        public virtual string VivoToText
        {
            [return: AllowNull]
            get
            {
                if (!Vivo)
                    return "Não";
                else
                    return "Sim";
            }
        }

        /// <summary>
        /// True when any vaccination is still not applied and its DataAplicacao is earlier than the
        /// current date and time, time of day included. Vacinacoes is enumerated on each read.
        /// Example: a pending dose due at 08:00 today, read at 09:00, makes this true.
        /// </summary>
        public virtual bool VacinaVencida => Vacinacoes.Any(x => x.Aplicada == false && x.DataAplicacao < DateTime.Now);

        /// <summary>
        /// Defaults to true, so a new record counts as alive and VivoToText gives "Sim" until Vivo
        /// is set to false.
        /// </summary>
        public virtual bool Vivo { get; set; } = true;

        /// <summary>
        /// True when a pending vaccination is due after the current instant and no more than 30
        /// days after today's midnight. A dose due 30 days and 9 hours after midnight gives 30.375,
        /// so it does not count; one due exactly 30 days after midnight gives 30 and counts. Doses
        /// already past the current instant are counted by VacinaVencida instead.
        /// </summary>
        public virtual bool VacinaVaiVencer => Vacinacoes.Any(x => x.Aplicada == false && (x.DataAplicacao - DateTime.Now.Date).TotalDays <= 30 && x.DataAplicacao > DateTime.Now);

        /// <summary>
        /// Returns Nome unchanged; since the Nome setter rejects null, this text is never null.
        /// </summary>
        [AllowNull]
        public override string ToText => Nome;

        /// <summary>
        /// Takes the last weighing in sequence order, not the latest by date. The format keeps at
        /// least two and at most four decimals, using the current culture's separator: 12.5 becomes
        /// "12.50" and 3.14159 becomes "3.1416". With no weighings, LastOrDefault is null and the
        /// result is an empty string.
        /// </summary>
        [AllowNull]
        public virtual string UltimoPesoToText => Pesagens?.LastOrDefault()?.Peso.ToString("###0.00##") ?? string.Empty;

        public virtual DateTime DataUltimaEdicao { get; set; } = DateTime.MinValue;

        public virtual bool Edicao { get; set; }

        [AllowNull]
        public virtual string NomeIdadeToText
        {
            get
            {
                // Combines name and age as "Rex - 3 anos"; when IdadeToText is empty, for example
                // with no birth date set, only Nome is returned.
                if (IdadeToText.IsNullOrEmpty() == false)
                    return $"{Nome} - {IdadeToText}";
                return Nome;
            }
        }

        [AllowNull]
        public virtual string IdadeToText
        {
            [return: AllowNull]
            get
            {
                // DateTime.MinValue marks a birth date that was never set; returning an empty
                // string here makes NomeIdadeToText fall back to the bare name.
                if (DataNascimento == DateTime.MinValue)
                    return string.Empty;

                var hoje = DateTime.Today;

                // Whole days between the two dates with the time part dropped; below 30 the age is
                // shown in days, with the singular form for exactly one day.
                var dias = (hoje - DataNascimento.Date).Days;
                if (dias < 30)
                {
                    if (dias == 1)
                        return "1 dia";
                    else
                        return $"{dias} dias";
                }

                // Counts calendar months and subtracts one when today's day of the month has not
                // yet reached the birth day. Example: born on day 15 and read on day 10 three
                // months later gives 3 - 1 = 2, so "2 meses"; under 12 months the age is shown in
                // months.
                var meses =
                    ((hoje.Year - DataNascimento.Year) * 12) +
                    (hoje.Month - DataNascimento.Month) -
                    (hoje.Day < DataNascimento.Day ? 1 : 0);

                if(meses < 12)
                {
                    if(meses == 1)
                        return "1 mês";
                    else
                        return $"{meses} meses";
                }

                // Year difference minus one when this year's anniversary, found with AddYears, is
                // still ahead. Example: a year difference of 2 with the birthday not yet reached
                // gives 1, so "1 ano". AddYears moves a 29 February birth to 28 February in
                // non-leap years.
                var anos = hoje.Year - DataNascimento.Year - (hoje < DataNascimento.AddYears(hoje.Year - DataNascimento.Year) ? 1 : 0);

                if (anos == 1)
                    return "1 ano";
                else
                    return $"{anos} anos";
            }
        }
    }

    #endregion
}
