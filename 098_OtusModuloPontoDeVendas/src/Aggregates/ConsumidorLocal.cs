/*
 * Represents the customer attached to a sale, built from either a domain person or a person DTO,
 * with a formatted document and credit figures for the checkout screen. Credit limit, balance,
 * returns credit, cashback and overdue amount stay zero until AtualizarClienteDto fetches a
 * ClienteDto through the stored delegate. ComPessoa(Pessoa) carries the current delegate into the
 * new object, so set the delegate with ComFuncAtualizarClienteDto before calling it. The DTO
 * overload leaves the delegate unset. Deriving from BindableBase lets bound views hear about
 * cashback changes.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MongoDB.Bson;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class ConsumidorLocal : BindableBase
    {
        private string _documento;
        /// <summary>
        /// Overdue amount, filled only by AtualizarClienteDto. AvisoValorEmAtraso and
        /// PossuiValorEmAtraso read it.
        /// </summary>
        private decimal _valorAtraso;

        private ConsumidorLocal()
        {
        }

        private ConsumidorLocal(Pessoa pessoa, Func<ClienteDto> funcAtualizarClienteDto)
        {
            Id = pessoa.Id;
            Nome = pessoa.Nome;
            // Foreign persons use their foreign identifier instead of CpfCnpj.
            _documento = pessoa.IsEstrangeiro
                ? pessoa.To<Estrangeiro>().IdEstrangeiro
                : pessoa.CpfCnpj;
            Endereco = pessoa.ObterEndereco();
            DiaAcerto = pessoa.DiaAcerto;
            Pessoa = pessoa;
            FuncAtualizarClienteDto = funcAtualizarClienteDto;
        }

        private ConsumidorLocal(PessoaDto pessoa)
        {
            // The DTO id must be a valid ObjectId string, or parsing throws.
            Id = ObjectId.Parse(pessoa.Id);
            Nome = pessoa.Nome;
            _documento = pessoa.Estrangeiro.Is<EstrangeiroDtoNull>()
                ? pessoa.CpfCnpj
                : pessoa.Estrangeiro.IdEstrangeiro;
            Endereco = pessoa.EnderecoPrincipal.ToText;
            DiaAcerto = pessoa.DiaAcerto;
            Pessoa = pessoa.Morfar();
        }

        public ObjectId Id { get; protected set; }
        public string Nome { get; protected set; }
        public int DiaAcerto { get; protected set; }

        public decimal LimiteDeCredito { get; protected set; }
        public decimal SaldoLimiteDeCredito { get; protected set; }
        public decimal TotalCreditoDevolucoes { get; protected set; }

        public decimal TotalCashback { get; protected set; }

        public string AvisoValorEmAtraso => $"Valor em atraso: {_valorAtraso:n2}";
        public Pessoa Pessoa { get; protected set; }

        public string Documento
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_documento))
                {
                    return string.Empty;
                }

                // An 11-character value gets the CPF mask: 01234567890 becomes 012.345.678-90,
                // because the zero-padded format restores the leading zero that the number
                // conversion drops. This case expects digits only.
                switch (_documento.RemoverPontoBarraHifen().Length)
                {
                    case 11:
                        return Convert.ToUInt64(HelperString.RemoverPontoBarraHifen(_documento))
                            .ToString(@"000\.000\.000\-00");
                    // A 14-character value goes through the CNPJ mask. Any other length is
                    // returned as stored.
                    case 14:
                        return FormatarCnpjAlfanumerico(_documento.RemoveCaracteresAlfanumerico());
                    default:
                        return _documento;
                }
            }
            protected set => _documento = value;
        }

        /// <summary>
        /// Splits 14 characters as 2.3.3/4-2, so 12345678000195 gives 12.345.678/0001-95. Null,
        /// blank or any other length is returned unchanged.
        /// </summary>
        private static string FormatarCnpjAlfanumerico(string cnpj)
        {
            if (string.IsNullOrWhiteSpace(cnpj) || cnpj.Length != 14)
            {
                return cnpj;
            }

            return $"{cnpj.Substring(0, 2)}.{cnpj.Substring(2, 3)}.{cnpj.Substring(5, 3)}/{cnpj.Substring(8, 4)}-{cnpj.Substring(12, 2)}";
        }

        public bool Valido => !string.IsNullOrWhiteSpace(Documento);

        public string Endereco { get; protected set; }
        public Func<ClienteDto> FuncAtualizarClienteDto { get; protected set; }

        public override string ToString()
        {
            return Nome;
        }

        public static ConsumidorLocal Criar()
        {
            return new ConsumidorLocal();
        }

        public bool PossuiLimiteDeCreditoDisponivel(decimal valor)
        {
            // A zero limit means no limit is enforced, so any value passes. Otherwise a balance of
            // 120 against a value of 150 returns false.
            if (LimiteDeCredito == decimal.Zero)
            {
                return true;
            }

            return SaldoLimiteDeCredito >= valor;
        }

        public bool PossuiValorEmAtraso => _valorAtraso > decimal.Zero;

        public void AtualizarClienteDto()
        {
            try
            {
                // A null delegate throws here and ends in the error dialog, as does any failure
                // while fetching. A null DTO leaves all figures unchanged.
                var clienteDto = FuncAtualizarClienteDto();

                if (clienteDto == null)
                {
                    return;
                }

                LimiteDeCredito = clienteDto.LimiteCredito;
                SaldoLimiteDeCredito = clienteDto.SaldoLimiteCredito;
                TotalCreditoDevolucoes = clienteDto.TotalCreditoDevolucoes;
                TotalCashback = clienteDto.TotalCashback;

                // Only cashback raises a change notification. The other figures and the overdue
                // amount are updated silently.
                RaisePropertyChanged(() => TotalCashback);

                _valorAtraso = clienteDto.ValorEmAtraso;
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma("Erro ao atualizar saldo do cliente. Verifique a conexão com o servidor!");
            }
        }

        public ConsumidorLocal ComPessoa(Pessoa pessoa)
        {
            return new ConsumidorLocal(pessoa, FuncAtualizarClienteDto);
        }

        public ConsumidorLocal ComPessoa(PessoaDto pessoa)
        {
            return new ConsumidorLocal(pessoa);
        }

        public ConsumidorLocal ComFuncAtualizarClienteDto(Func<ClienteDto> func)
        {
            FuncAtualizarClienteDto = func;
            return this;
        }
    }
}
