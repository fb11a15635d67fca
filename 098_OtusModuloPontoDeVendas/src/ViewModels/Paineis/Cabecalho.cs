/*
 * Defines the header types that panels and lists carry. Each subclass names itself as T, so the
 * inherited Criar returns an instance of that same subclass without a separate factory per type.
 * Most subclasses add no members and are told apart by their type alone. Only CabecalhoRedePos
 * holds data, a Valor.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public abstract class Cabecalho<T> : ICabecalho
    {
        public static T Criar()
        {
            // Activator needs a public parameterless constructor on T, which every subclass here
            // has by default.
            return (T)Activator.CreateInstance(typeof(T));
        }
    }

    public class CabecalhoDocumentoAuxiliarVenda : Cabecalho<CabecalhoDocumentoAuxiliarVenda>
    {
        
    }

    public class CabecalhoFarmaciaPopular : Cabecalho<CabecalhoFarmaciaPopular>
    {

    }

    public class CabecalhoDocumentoFiscalEletronico : Cabecalho<CabecalhoDocumentoFiscalEletronico>
    {

    }

    public class CabecalhoKit : Cabecalho<CabecalhoKit>
    {

    }

    public class CabecalhoConsumidor : Cabecalho<CabecalhoConsumidor>
    {
        
    }

    public class CabecalhoRedePos : Cabecalho<CabecalhoRedePos>
    {
        public decimal Valor { get; set; }

        /// <summary>
        /// Fluent setter that returns the same instance, so Criar().ComValor(x) works in one
        /// expression.
        /// </summary>
        public CabecalhoRedePos ComValor(decimal valor)
        {
            Valor = valor;

            return this;
        }
    }

	public class CabecalhoAdministradoraLocal : Cabecalho<CabecalhoAdministradoraLocal>
	{

	}

	public class CabecalhoProdutoServico : Cabecalho<CabecalhoProdutoServico>
    {

    }

    public class CabecalhoPbm : Cabecalho<CabecalhoPbm>
    {

    }

    public class CabecalhoRequisicaoExterna : Cabecalho<CabecalhoRequisicaoExterna>
    {

    }

	public class CabecalhoPedidoIfood : Cabecalho<CabecalhoPedidoIfood>
	{

	}

	public class CabecalhoResumoNfceTurno : Cabecalho<CabecalhoResumoNfceTurno>
	{

	}
}
