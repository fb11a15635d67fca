/*
 * Links an ObjetoDto to a movement, together with a reported defect, a diagnosis, a warranty date
 * and flag, custom fields and attachment lists, and renders the printable details as text.
 * Reference properties start as null objects or empty sequences, and their setters reject null, so
 * DadosCompletosToText can walk Objeto and Personalizado without checks. That property builds one
 * line for each filled field in a fixed order, then appends printable custom fields, first from
 * the object and then from this movement. It hands the lines to HelperString for joining.
 * MovimentacaoObjetoDtoNull overrides the virtual members with empty values.
 */
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using NClone.MetadataProviders;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// Registers MovimentacaoObjetoDtoNull for DataContract serialization so the null object
    /// round-trips as its own type.
    /// </summary>
    [KnownType(typeof(MovimentacaoObjetoDtoNull))]
    public class MovimentacaoObjetoDto
    {
        private ObjetoDto _objeto = new ObjetoDtoNull();
        public virtual ObjetoDto Objeto
        {
            get => _objeto ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoObjetoDto::Objeto()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoObjetoDto::Objeto()' to null.");
                }
                _objeto = value;
            }
        }
        /// <summary>
        /// Defaults to the date at construction time, not MinValue, so a newly created instance
        /// prints a "Data garantia" line even if no warranty date was ever set.
        /// </summary>
        public virtual DateTime DataGarantia {get;set;} = DateTime.Today;
        private string _defeito = string.Empty;
        public virtual string Defeito
        {
            get => _defeito ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoObjetoDto::Defeito()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoObjetoDto::Defeito()' to null.");
                }
                _defeito = value;
            }
        }
        private string _diagnostico = string.Empty;
        public virtual string Diagnostico
        {
            get => _diagnostico ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoObjetoDto::Diagnostico()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoObjetoDto::Diagnostico()' to null.");
                }
                _diagnostico = value;
            }
        }
        /// <summary>
        /// Not read by DadosCompletosToText; the date line depends on DataGarantia alone.
        /// </summary>
        public virtual bool PossuiGarantia {get;set;}
        private PersonalizadoDto _personalizado = new PersonalizadoDtoNull();
        public virtual PersonalizadoDto Personalizado
        {
            get => _personalizado ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado.PersonalizadoDto MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoObjetoDto::Personalizado()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado.PersonalizadoDto MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoObjetoDto::Personalizado()' to null.");
                }
                _personalizado = value;
            }
        }
        private IEnumerable<AnexoObjetoDto> _anexos = Enumerable.Empty<AnexoObjetoDto>();
        /// <summary>
        /// When cloning, NClone copies this reference as it is instead of replicating the sequence,
        /// so a clone and its source share the same attachment collection. The property is not
        /// virtual, so the null subtype inherits it unchanged.
        /// </summary>
        [CustomReplicationBehavior(ReplicationBehavior.Copy)]
        public IEnumerable<AnexoObjetoDto> Anexos
        {
            get => _anexos ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Movimentacoes.AnexoObjetoDto> MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoObjetoDto::Anexos()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Movimentacoes.AnexoObjetoDto> MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoObjetoDto::Anexos()' to null.");
                }
                _anexos = value;
            }
        }
        /// <summary>
        /// Same shared-reference cloning rule and empty default as Anexos.
        /// </summary>
        private IEnumerable<AnexoObjetoDto> _anexosExluidos = Enumerable.Empty<AnexoObjetoDto>();
        [CustomReplicationBehavior(ReplicationBehavior.Copy)]
        public IEnumerable<AnexoObjetoDto> AnexosExluidos
        {
            get => _anexosExluidos ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Movimentacoes.AnexoObjetoDto> MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoObjetoDto::AnexosExluidos()' is null.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Movimentacoes.AnexoObjetoDto> MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoObjetoDto::AnexosExluidos()' to null.");
                }
                _anexosExluidos = value;
            }
        }
        public virtual string DadosCompletosToText
        {
            get
            {
                // Lines are added in the order tested below, so this order is the printed order.
                var dados = new List<string>();

                // IsNullOrWhiteSpace also drops blank values: a Diagnostico of "   " adds no line,
                // while a Defeito of "Tela quebrada" adds "Defeito/Serviço solicitado: Tela
                // quebrada".
                if (!string.IsNullOrWhiteSpace(Defeito))
                    dados.Add($"Defeito/Serviço solicitado: {Defeito}");

                if (!string.IsNullOrWhiteSpace(Diagnostico))
                    dados.Add($"Diagnóstico: {Diagnostico}");

                // Only an exact DateTime.MinValue suppresses the date. The value is cut to its
                // Date part before HelperDate formats it as FormatoData.DataCurtaDDMMYYYY.
                if (!DataGarantia.Equals(DateTime.MinValue))
                    dados.Add($"Data garantia: {HelperDate.FormatarData(DataGarantia.Date, FormatoData.DataCurtaDDMMYYYY)}");

                // Objeto cannot be null here, because its setter refuses null and its default is
                // an ObjetoDtoNull. Each Objeto field below is added only when it has visible
                // text.
                if (!string.IsNullOrWhiteSpace(Objeto.Marca))
                    dados.Add($"Marca: {Objeto.Marca}");

                if (!string.IsNullOrWhiteSpace(Objeto.Modelo))
                    dados.Add($"Modelo: {Objeto.Modelo}");

                if (!string.IsNullOrWhiteSpace(Objeto.Placa))
                    dados.Add($"Placa: {Objeto.Placa}");

                if (!string.IsNullOrWhiteSpace(Objeto.Serial))
                    dados.Add($"Serial: {Objeto.Serial}");

                if (!string.IsNullOrWhiteSpace(Objeto.Renavam))
                    dados.Add($"Renavam: {Objeto.Renavam}");
                
                if (!string.IsNullOrWhiteSpace(Objeto.Chassi))
                    dados.Add($"Chassi: {Objeto.Chassi}");

                if (!string.IsNullOrWhiteSpace(Objeto.Cor))
                    dados.Add($"Cor: {Objeto.Cor}");

                // This field is numeric, so a year of 0 or below is omitted instead of a
                // whitespace test being applied.
                if (Objeto.AnoFabricacao > 0)
                    dados.Add($"Ano de fabricação: {Objeto.AnoFabricacao}");

                if (!string.IsNullOrWhiteSpace(Objeto.Cilindrada))
                    dados.Add($"Cilindrada: {Objeto.Cilindrada}");

                if (!string.IsNullOrWhiteSpace(Objeto.Potencia))
                    dados.Add($"Potência: {Objeto.Potencia}");

                if (!string.IsNullOrWhiteSpace(Objeto.Motor))
                    dados.Add($"Motor: {Objeto.Motor}");

                if (!string.IsNullOrWhiteSpace(Objeto.Segmento))
                    dados.Add($"Segmento: {Objeto.Segmento}");
                
                // The object's custom fields come first, limited to those with ExibirImpressao
                // set, each written as "TipoPersonalizado.Descricao: ValorParaImpressao".
                dados.AddRange(
                    Objeto.Personalizado.
                        Campos.Where(x => x.ExibirImpressao).
                        Select(campoPersonalizadoDto =>
                            $"{campoPersonalizadoDto.TipoPersonalizado.Descricao}: {campoPersonalizadoDto.ValorParaImpressao}"));

                // The movement's own custom fields follow, filtered and formatted the same way.
                // Where and Select run lazily, but AddRange consumes them at once.
                dados.AddRange(
                    Personalizado.
                        Campos.
                        Where(x => x.ExibirImpressao).
                        Select(campoPersonalizadoDto =>
                            $"{campoPersonalizadoDto.TipoPersonalizado.Descricao}: {campoPersonalizadoDto.ValorParaImpressao}"));

                // Example: Defeito "Tela quebrada", Diagnostico "", DataGarantia MinValue,
                // Objeto.Marca "X", other Objeto fields empty and no printable custom fields
                // produce two lines, which LinhasParaTextoComEspacamento joins into the returned
                // string.
                return HelperString.LinhasParaTextoComEspacamento(dados.ToArray()) ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoObjetoDto::DadosCompletosToText()' is null.");
            }
        }
    }
}
