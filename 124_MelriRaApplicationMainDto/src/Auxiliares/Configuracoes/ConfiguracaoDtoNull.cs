namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    using System;
    using MelriRa.Infrastructure.Crosscutting.Extensions;

#pragma warning disable 1591
    public class ConfiguracaoDtoNull : ConfiguracaoDto
{
    
    /// <summary>
    /// Returns an empty string rather than null, which keeps the NotNull promise on the getter.
    /// </summary>
    public override string Id
    {
        [return: NotNull]
        get
        {
            return string.Empty;
        }
    }
    
    public override System.DateTime DataInclusao
    {
        get
        {
            return System.DateTime.MinValue;
        }
    }
    
    public override System.TimeSpan Versao
    {
        get
        {
            return System.TimeSpan.Zero;
        }
    }
    
    public override bool Ativo
    {
        get
        {
            return false;
        }
    }


    /// <summary>
    /// A new GeralDto is created on each read, so two reads never return the same object. Changes
    /// made to the returned section are lost on the next read. The other section getters below work
    /// the same way.
    /// </summary>
    public override GeralDto Geral
    {
        [return: NotNull]
        get
        {
            return new GeralDto();
        }
    }
    public override FinanceiroDto Financeiro
    {
        [return: NotNull]
        get
        {
            return new FinanceiroDto();
        }
    }
    public override EntradaDto Entrada
    {
        [return: NotNull]
        get
        {
            return new EntradaDto();
        }
    }
    public override SaidaDto Saida
    {
        [return: NotNull]
        get
        {
            return new SaidaDto();
        }
    }

    public override AuxiliarDto Auxiliar
    {
        [return: NotNull]
        get
        {
            return new AuxiliarDto();
        }
    }
    public override IndustriaDto Industria
    {
        [return: NotNull]
        get
        {
            return new IndustriaDto();
        }
    }

    public override  AutoatendimentoRestauranteDto AutoatendimentoRestaurante
    {
        [return: NotNull]
        get
        {
            return new AutoatendimentoRestauranteDto();
        }
    }
}
}
