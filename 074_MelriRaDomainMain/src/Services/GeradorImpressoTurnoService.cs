/*
 * Builds receipt-printer text for shift (turno) reports. Each report is a list of strings with one
 * entry per printed line. There are four documents: the operator's declared closing, the
 * system-processed check of that closing, a shift summary, and a supply or withdrawal slip. The
 * constructor fixes a layout flag and derives three separator lines from it. Every method reads
 * that flag to choose between a 32-column compact layout and a 40-column normal one, with rows
 * split into two halves of 16 or 20 columns. Each method starts a fresh list, appends sections in
 * a fixed order, leaves out sections with nothing to show, and returns the list without printing
 * it; the methods share only the readonly fields, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services
{
     /// <summary>
     /// Every public method is virtual, so a subclass can override one report and keep the
     /// separator fields that the constructor prepared.
     /// </summary>
     public class GeradorImpressoTurnoService : IGeradorImpressoTurnoService
     {
          /// <summary>
          /// Layout switch: true selects the compact layout, which is 32 columns wide; false
          /// selects the normal 40-column layout. It is set only in the parameterized constructor;
          /// the parameterless one leaves it at false.
          /// </summary>
          private readonly bool _isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros;
          /// <summary>
          /// Rule drawn with '-'. It separates a section title from its rows and the rows from
          /// their total.
          /// </summary>
          private readonly string _simboloSeparador;
          /// <summary>
          /// Full-width line of spaces. It works as a blank line that closes each section.
          /// </summary>
          private readonly string _microSimboloSeparador;
          /// <summary>
          /// Full-width line of '*'. It opens and closes the larger blocks, such as report headers
          /// and the product, fuel and manual-entry listings.
          /// </summary>
          private readonly string _macroSimboloSeparador;

          /// <summary>
          /// All three separators come from the same flag, so their width always matches the
          /// layout. That width is 32 when compact and 40 otherwise, which equals the two 16- or
          /// 20-column halves that label/value rows are split into.
          /// </summary>
          public GeradorImpressoTurnoService(bool isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros)
          {
               _isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros = isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros;
               // Each separator is PreencherComCaractere applied to an empty string, so its
               // content comes only from the fill character and the width given here.
               _simboloSeparador = isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros ? string.Empty.PreencherComCaractere(Direcao.Esquerda, 32, '-') : string.Empty.PreencherComCaractere(Direcao.Esquerda, 40, '-');
               _microSimboloSeparador = isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros ? string.Empty.PreencherComCaractere(Direcao.Esquerda, 32, ' ') : string.Empty.PreencherComCaractere(Direcao.Esquerda, 40, ' ');
               _macroSimboloSeparador = isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros ? string.Empty.PreencherComCaractere(Direcao.Esquerda, 32, '*') : string.Empty.PreencherComCaractere(Direcao.Esquerda, 40, '*');
          }

          /// <summary>
          /// Leaves every field at its default. The flag is false, so the normal layout is chosen
          /// in every method. The three separator strings are null, so every list entry that should
          /// hold a separator will hold null.
          /// </summary>
          public GeradorImpressoTurnoService()
          {
          }

          #region Implementação de IGeradorImpressoTurnoService
          /// <summary>
          /// Lays out the closing declared by the operator. It prints the user and timestamps, then
          /// one row for each payment kind with a positive declared total, then the grand total and
          /// the note wrapped to the line width. turnoDto.Usuario, turnoDto.Fechamento and
          /// Fechamento.Observacao are dereferenced directly, so they must not be null. The two
          /// branches build the same structure and differ in the title, the name cutoff (23 or 31),
          /// the half width (16 or 20), a few shortened labels and the note chunk size (32 or 40).
          /// </summary>
          public virtual IEnumerable<string> ObterRelatorioFechamentoDeTurno(TurnoDto turnoDto)
          {
               // cabeçalho
               var linhas = new List<string>
                    {
                         _simboloSeparador
                    };

               // resumo
               if (_isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros) // Compacto
               {
                    // "Usuario: " is 9 characters, and the 23 passed to CopiarTexto brings the
                    // line to 32, the compact width. Dates use a fixed dd/MM/yyyy HH:mm:ss
                    // pattern. The "Especie" heading and the "Valor(  R$)" heading each take one
                    // 16-column half, 16 + 16 = 32.
                    linhas.AddRange(new List<string>{
                         "RESUMO INFORMADO PELO OPERADOR", 
                         _simboloSeparador,
                         $"Usuario: {turnoDto.Usuario.Nome.RemoverAcentos().CopiarTexto(23)}",
                         $"Abertura: {turnoDto.DataHoraAbertura:dd/MM/yyyy HH:mm:ss}",
                         $"Fechamento: {turnoDto.Fechamento.DataHoraFechamento:dd/MM/yyyy HH:mm:ss}",

                         _simboloSeparador,
                         $"{"Especie".PreencherComCaractere(Direcao.Esquerda, 16, ' ')}{"Valor(  R$)".PreencherComCaractere(Direcao.Direita, 16, ' ')}",

                         _simboloSeparador
                    });

                    // A payment kind prints only when its declared total is strictly above zero,
                    // so zero and negative amounts leave no row at all. In each row the label is
                    // padded with Direcao.Esquerda to 16 and the FormatarCampoValor amount with
                    // Direcao.Direita to 16. Example: TotalEspecie 150.00 and TotalCartao 0 give a
                    // "Dinheiro Caixa" row and no "Cartao" row.
                    if (turnoDto.Fechamento.TotalEspecie > 0.0M)
                         linhas.Add($"{"Dinheiro Caixa".PreencherComCaractere(Direcao.Esquerda, 16, ' ')}{turnoDto.Fechamento.TotalEspecie.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 16, ' ')}");

                    if (turnoDto.Fechamento.TotalCartao > 0.0M)
                         linhas.Add($"{"Cartao".PreencherComCaractere(Direcao.Esquerda, 16, ' ')}{turnoDto.Fechamento.TotalCartao.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 16, ' ')}");

                    if (turnoDto.Fechamento.TotalCheque > 0.0M)
                         linhas.Add($"{"Cheque".PreencherComCaractere(Direcao.Esquerda, 16, ' ')}{turnoDto.Fechamento.TotalCheque.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 16, ' ')}");

                    if (turnoDto.Fechamento.TotalVale > 0.0M)
                         linhas.Add($"{"Vale".PreencherComCaractere(Direcao.Esquerda, 16, ' ')}{turnoDto.Fechamento.TotalVale.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 16, ' ')}");

                    if (turnoDto.Fechamento.TotalValePresente > 0.0M)
                         linhas.Add($"{"Vale Presente".PreencherComCaractere(Direcao.Esquerda, 16, ' ')}{turnoDto.Fechamento.TotalValePresente.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 16, ' ')}");

                    // The digital-wallet total follows the same positive-only rule as the other
                    // kinds, with its own label in the left half.
                    if (turnoDto.Fechamento.TotalCarteirasDigitais > 0.0M)
                         linhas.Add($"{"Carteiras Digitais".PreencherComCaractere(Direcao.Esquerda, 16, ' ')}{turnoDto.Fechamento.TotalCarteirasDigitais.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 16, ' ')}");

                    if (turnoDto.Fechamento.TotalPrazo > 0.0M)
                         linhas.Add($"{"Prazo".PreencherComCaractere(Direcao.Esquerda, 16, ' ')}{turnoDto.Fechamento.TotalPrazo.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 16, ' ')}");

                    if (turnoDto.Fechamento.TotalOutrasEspecies > 0.0M)
                         linhas.Add($"{"Outras espécies".PreencherComCaractere(Direcao.Esquerda, 16, ' ')}{turnoDto.Fechamento.TotalOutrasEspecies.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 16, ' ')}");

                    // The compact layout uses the shortened label "Dep. bancário", where the
                    // normal layout prints "Depósito bancário".
                    if (turnoDto.Fechamento.TotalDepositoBancario > 0.0M)
                         linhas.Add($"{"Dep. bancário".PreencherComCaractere(Direcao.Esquerda, 16, ' ')}{turnoDto.Fechamento.TotalDepositoBancario.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 16, ' ')}");

                    if (turnoDto.Fechamento.TotalTed > 0.0M)
                         linhas.Add($"{"TED".PreencherComCaractere(Direcao.Esquerda, 16, ' ')}{turnoDto.Fechamento.TotalTed.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 16, ' ')}");

                    if (turnoDto.Fechamento.TotalDoc > 0.0M)
                         linhas.Add($"{"DOC".PreencherComCaractere(Direcao.Esquerda, 16, ' ')}{turnoDto.Fechamento.TotalDoc.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 16, ' ')}");

                    // This rule before the total is added unconditionally, even when no payment
                    // row was printed above it.
                    linhas.Add(_simboloSeparador);

                    // The grand total is taken from Fechamento.Total as supplied, not summed from
                    // the rows above. It is printed even when it is zero.
                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, 16, ' ')}{turnoDto.Fechamento.Total.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 16, ' ')}");


                    // Note wrapping: totalObservacoes starts at the note length and counts down by
                    // the chunk size. Observacao.Length minus totalObservacoes gives the start
                    // index of each chunk. A null Observacao throws here.
                    var totalObservacoes = turnoDto.Fechamento.Observacao.Length;

                    // An empty note adds nothing, not even its heading and rules.
                    if (totalObservacoes > 0)
                    {
                         linhas.Add(_simboloSeparador);

                         linhas.Add("OBSERVACAO");

                         linhas.Add(_simboloSeparador);

                         // Example with a 70-character note: totalObservacoes runs 70, 38, 6, so
                         // chunks start at 0, 32 and 64 and three lines are added. The last chunk
                         // is whatever CopiarTexto returns for the 6 remaining characters. The
                         // loop ends when the counter drops to zero or below.
                         while (totalObservacoes > 0)
                         {
                              // The static HelperString.CopiarTexto form is used here because it
                              // takes both a start index and a length.
                              linhas.Add(HelperString.CopiarTexto(turnoDto.Fechamento.Observacao, turnoDto.Fechamento.Observacao.Length - totalObservacoes, 32));
                              totalObservacoes -= 32;
                         }
                    }
               }
               else // Normal
               {
                    // The normal layout uses the longer title and a name cutoff of 31, so 9
                    // characters of "Usuario: " plus 31 gives 40. The heading halves are 20 + 20 =
                    // 40.
                    linhas.AddRange(new List<string>{
                         "RESUMO DO TURNO INFORMADO PELO OPERADOR", 
                         _simboloSeparador,
                         $"Usuario: {turnoDto.Usuario.Nome.RemoverAcentos().CopiarTexto(31)}",
                         $"Abertura: {turnoDto.DataHoraAbertura:dd/MM/yyyy HH:mm:ss}",
                         $"Fechamento: {turnoDto.Fechamento.DataHoraFechamento:dd/MM/yyyy HH:mm:ss}",

                         _simboloSeparador,
                         $"{"Especie".PreencherComCaractere(Direcao.Esquerda, 20, ' ')}{"Valor(  R$)".PreencherComCaractere(Direcao.Direita, 20, ' ')}",

                         _simboloSeparador
                    });

                    // Same positive-only rule as the compact branch, with 20-column halves and the
                    // full labels "Dinheiro em Caixa" and "Depósito bancário".
                    if (turnoDto.Fechamento.TotalEspecie > 0.0M)
                         linhas.Add($"{"Dinheiro em Caixa".PreencherComCaractere(Direcao.Esquerda, 20, ' ')}{turnoDto.Fechamento.TotalEspecie.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 20, ' ')}");

                    if (turnoDto.Fechamento.TotalCartao > 0.0M)
                         linhas.Add($"{"Cartao".PreencherComCaractere(Direcao.Esquerda, 20, ' ')}{turnoDto.Fechamento.TotalCartao.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 20, ' ')}");

                    if (turnoDto.Fechamento.TotalCheque > 0.0M)
                         linhas.Add($"{"Cheque".PreencherComCaractere(Direcao.Esquerda, 20, ' ')}{turnoDto.Fechamento.TotalCheque.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 20, ' ')}");

                    if (turnoDto.Fechamento.TotalVale > 0.0M)
                         linhas.Add($"{"Vale".PreencherComCaractere(Direcao.Esquerda, 20, ' ')}{turnoDto.Fechamento.TotalVale.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 20, ' ')}");

                    if (turnoDto.Fechamento.TotalValePresente > 0.0M)
                         linhas.Add($"{"Vale Presente".PreencherComCaractere(Direcao.Esquerda, 20, ' ')}{turnoDto.Fechamento.TotalValePresente.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 20, ' ')}");

                    if (turnoDto.Fechamento.TotalCarteirasDigitais > 0.0M)
                         linhas.Add($"{"Carteiras Digitais".PreencherComCaractere(Direcao.Esquerda, 20, ' ')}{turnoDto.Fechamento.TotalCarteirasDigitais.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 20, ' ')}");

                    if (turnoDto.Fechamento.TotalPrazo > 0.0M)
                         linhas.Add($"{"Prazo".PreencherComCaractere(Direcao.Esquerda, 20, ' ')}{turnoDto.Fechamento.TotalPrazo.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 20, ' ')}");

                    if (turnoDto.Fechamento.TotalOutrasEspecies > 0.0M)
                         linhas.Add($"{"Outras espécies".PreencherComCaractere(Direcao.Esquerda, 20, ' ')}{turnoDto.Fechamento.TotalOutrasEspecies.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 20, ' ')}");

                    if (turnoDto.Fechamento.TotalDepositoBancario > 0.0M)
                         linhas.Add($"{"Depósito bancário".PreencherComCaractere(Direcao.Esquerda, 20, ' ')}{turnoDto.Fechamento.TotalDepositoBancario.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 20, ' ')}");

                    if (turnoDto.Fechamento.TotalTed > 0.0M)
                         linhas.Add($"{"TED".PreencherComCaractere(Direcao.Esquerda, 20, ' ')}{turnoDto.Fechamento.TotalTed.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 20, ' ')}");

                    if (turnoDto.Fechamento.TotalDoc > 0.0M)
                         linhas.Add($"{"DOC".PreencherComCaractere(Direcao.Esquerda, 20, ' ')}{turnoDto.Fechamento.TotalDoc.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 20, ' ')}");

                    linhas.Add(_simboloSeparador);

                    // As in the compact branch, the total comes straight from Fechamento.Total and
                    // prints regardless of which rows appeared.
                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, 20, ' ')}{turnoDto.Fechamento.Total.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 20, ' ')}");


                    // Same countdown wrapping as the compact branch, in 40-character chunks.
                    // Example: an 85-character note gives counters 85, 45, 5 and chunks starting
                    // at 0, 40 and 80.
                    var totalObservacoes = turnoDto.Fechamento.Observacao.Length;

                    if (totalObservacoes > 0)
                    {
                         linhas.Add(_simboloSeparador);

                         linhas.Add("OBSERVACAO");

                         linhas.Add(_simboloSeparador);

                         while (totalObservacoes > 0)
                         {
                              linhas.Add(HelperString.CopiarTexto(turnoDto.Fechamento.Observacao, turnoDto.Fechamento.Observacao.Length - totalObservacoes, 40));
                              totalObservacoes -= 40;
                         }
                    }
               }

               // retorno
               return linhas;
          }

          /// <summary>
          /// Builds the system's check of a shift. Sections come in a fixed order: supplies,
          /// receipts, payments from the cash book and from other accounts, withdrawals, agreement
          /// discounts, cancellations, cash sales by kind, credit sales by kind, the cash total,
          /// and informed-versus-calculated differences. Then come the optional listings of sold
          /// products, fuel sales and meter closings. List sections appear only when their
          /// collection has items. Enumerable.Any throws on a null source, so every collection read
          /// from conferenciaTurno must be non-null; totalConvenioTurno and totalCanceladasTurno
          /// must be non-null too. imprimirItensVendidosFechamentoTurno gates only the product
          /// listing.
          /// </summary>
          public virtual IEnumerable<string> ObterRelatorioConferenciaFechamentoDeTurno(ConferenciaTurnoDto conferenciaTurno, TotalConvenioTurnoDto totalConvenioTurno, TotalCanceladasTurnoDto totalCanceladasTurno, bool imprimirItensVendidosFechamentoTurno)
          {
               // espacamento is half the line width, 16 + 16 = 32 compact and 20 + 20 = 40 normal,
               // and label/value rows use it for both halves. The header always ends with the
               // "Suprimentos" title and a rule. When there are no supplies, the receipts section
               // follows directly under that title.
               var espacamento = _isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros ? 16 : 20;

               // cabeçalho
               var linhas = _isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros ?
                    new List<string>
                         {
                              _macroSimboloSeparador,
                              "RESUMO PROCESSADO PELO SISTEMA",
                              _simboloSeparador,
                              "Suprimentos",
                              _simboloSeparador
                         } :
                    new List<string>
                         {
                              _macroSimboloSeparador,
                              "RESUMO DO CAIXA PROCESSADO PELO SISTEMA",
                              _simboloSeparador,
                              "Suprimentos",
                              _simboloSeparador
                         };

               // suprimentos
               if (conferenciaTurno.Suprimentos.Any())
               {
                    // When a supply has an Observacao, it is added in parentheses after the
                    // description before padding. For example, "Troco" with "inicio" becomes
                    // "Troco (inicio)". Otherwise the description alone is padded.
                    foreach (var itemSuprimento in conferenciaTurno.Suprimentos)
                    {
                         var descricao = itemSuprimento.Observacao.IsNullOrEmpty()
                              ? itemSuprimento.Descricao.PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')
                              : string.Format("{0} ({1})", itemSuprimento.Descricao, itemSuprimento.Observacao).PreencherComCaractere(Direcao.Esquerda, espacamento, ' ');

                         // The row amount is ValorCalculado, the same field that is summed for the
                         // section total below.
                         linhas.Add($"{descricao}" + $"{itemSuprimento.ValorCalculado.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
                    }

                    linhas.Add(_simboloSeparador);

                    // The section total is recomputed from the items' ValorCalculado, so it always
                    // matches the rows printed above it.
                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.Suprimentos.Sum(i => i.ValorCalculado).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    // A blank full-width line closes each list section in this method.
                    linhas.Add(_microSimboloSeparador);
               }

               // recebimentos
               if (conferenciaTurno.Recebimentos.Any())
               {
                    // Receipts, both payment lists and withdrawals follow one pattern: title,
                    // rule, one row per item in collection order, rule, sum of ValorCalculado,
                    // blank line.
                    linhas.Add("Recebimentos realizados");

                    linhas.Add(_simboloSeparador);

                    // AddRange enumerates the Select projection right away, so the rows reflect
                    // the collection as it is when this line runs.
                    linhas.AddRange(conferenciaTurno.Recebimentos.Select(item => $"{item.Descricao.PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}" + $"{item.ValorCalculado.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}"));

                    linhas.Add(_simboloSeparador);

                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.Recebimentos.Sum(i => i.ValorCalculado).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);
               }

               // pagamentos
               if (conferenciaTurno.Pagamentos.Any())
               {
                    // Payments booked in the cash book come first. Payments against other accounts
                    // get their own section and total below, so the two are never combined.
                    linhas.Add("Pagamentos realizados (Livro caixa)");

                    linhas.Add(_simboloSeparador);

                    linhas.AddRange(conferenciaTurno.Pagamentos.Select(item => $"{item.Descricao.PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}" + $"{item.ValorCalculado.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}"));

                    linhas.Add(_simboloSeparador);

                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.Pagamentos.Sum(i => i.ValorCalculado).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);
               }

               // pagamentos em outras contas
               if (conferenciaTurno.PagamentosOutrasContas.Any())
               {
                    // This is the second payment section. Its total covers only
                    // PagamentosOutrasContas.
                    linhas.Add("Pagamentos realizados (Outras contas)");

                    linhas.Add(_simboloSeparador);

                    linhas.AddRange(conferenciaTurno.PagamentosOutrasContas.Select(item => $"{item.Descricao.PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}" + $"{item.ValorCalculado.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}"));

                    linhas.Add(_simboloSeparador);

                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.PagamentosOutrasContas.Sum(i => i.ValorCalculado).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);
               }

               // sangrias
               if (conferenciaTurno.Sangrias.Any())
               {
                    linhas.Add("Sangrias");

                    linhas.Add(_simboloSeparador);

                    // Each withdrawal entry embeds "\r\n", so one list element prints as two
                    // lines: first the description and amount, then the Observacao padded to
                    // espacamento. The element count of the list therefore understates the printed
                    // line count.
                    linhas.AddRange(conferenciaTurno.Sangrias.Select(item => $"{item.Descricao.PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{item.ValorCalculado.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}\r\n" + $"{item.Observacao.PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}"));

                    linhas.Add(_simboloSeparador);

                    // The total sums only the amounts. The note half of each entry does not affect
                    // it.
                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.Sangrias.Sum(i => i.ValorCalculado).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);
               }

               // convênio
               if (totalConvenioTurno.TotalDescontoConvenio > 0.0M)
               {
                    // The agreement block appears only when TotalDescontoConvenio is above zero.
                    // Gross, discount and net are printed as supplied; none is derived from the
                    // others here.
                    linhas.Add("Total com Convênio");
                    linhas.Add(_simboloSeparador);

                    linhas.Add($"{"Total Bruto".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{totalConvenioTurno.TotalBruto.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
                    linhas.Add($"{"Total Desconto".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{totalConvenioTurno.TotalDescontoConvenio.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
                    linhas.Add($"{"Total Líquido".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{totalConvenioTurno.TotalLiquido.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);
               }

               // cancelamentos
               if (totalCanceladasTurno.Quantidade > 0)
               {
                    // The cancellation block depends on Quantidade being above zero. The count is
                    // printed with plain ToString, while the two amounts go through
                    // FormatarCampoValor.
                    linhas.Add("Total de cancelamentos");
                    linhas.Add(_simboloSeparador);

                    linhas.Add($"{"Quantidade".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{totalCanceladasTurno.Quantidade.ToString().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
                    linhas.Add($"{"Total Bruto".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{totalCanceladasTurno.TotalBruto.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
                    linhas.Add($"{"Total Líquido".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{totalCanceladasTurno.TotalLiquido.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);
               }

               if (conferenciaTurno.RecebimentosDeMovimentacoesAVista.Any())
               {
                    // Cash sales listed one row per kind, then subtotals, then the overall total.
                    linhas.Add("Vendido à vista por espécie");
                    linhas.Add(_simboloSeparador);

                    foreach (var itemSimplificado in conferenciaTurno.RecebimentosDeMovimentacoesAVista)
                    {
                         linhas.Add($"{itemSimplificado.Descricao.PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}" + $"{itemSimplificado.ValorCalculado.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
                    }

                    linhas.Add(_microSimboloSeparador);
                    // The credit-card subtotal sums items whose Descricao contains "Crédito" but
                    // not "loja". String.Contains is case-sensitive and ordinal. So "Cartão
                    // Crédito" counts, "Crédito loja" is excluded, and "Crédito Loja" counts. The
                    // label opens a "(" and the closing ")" is added after the padded amount.
                    linhas.Add($"{"(Subtotal Cartão Crédito".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}" + $"{conferenciaTurno.RecebimentosDeMovimentacoesAVista.Where(x => x.Descricao.Contains("Crédito") && !x.Descricao.Contains("loja")).Sum(x => x.ValorCalculado).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')})");
                    // The debit subtotal matches "Débito" anywhere in the description, with no
                    // exclusion. Like the credit subtotal, it repeats amounts already listed and
                    // is not added to the total.
                    linhas.Add($"{"(Subtotal Cartão Débito".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}" + $"{conferenciaTurno.RecebimentosDeMovimentacoesAVista.Where(x => x.Descricao.Contains("Débito")).Sum(x => x.ValorCalculado).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')})");

                    // Adds one subtotal row per digital-wallet type. The "(Subtotal " prefix sits
                    // outside the padded part, so only Tipo is padded to espacamento. These rows
                    // exist only inside the cash-sales block, so wallet subtotals are skipped when
                    // there are no cash sales.
                    if (conferenciaTurno.CarteiraDigitalPorTipo.Any())
                         foreach (var itempgtoatarecebivel in conferenciaTurno.CarteiraDigitalPorTipo)
                              linhas.Add($"(Subtotal {itempgtoatarecebivel.Tipo.PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}" + $"{itempgtoatarecebivel.Valor.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')})");

                    linhas.Add(_microSimboloSeparador);

                    // The total sums every cash-sale item. The subtotal rows above overlap it
                    // instead of adding to it.
                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.RecebimentosDeMovimentacoesAVista.Sum(x => x.ValorCalculado).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);
               }

               if (conferenciaTurno.ParcelamentosReceber.Any())
               {
                    // Credit-sale kinds. Unlike the earlier sections, there is no rule between the
                    // rows and the total.
                    linhas.Add("Prazo por espécie");
                    linhas.Add(_simboloSeparador);

                    foreach (var itemSimplificado in conferenciaTurno.ParcelamentosReceber)
                    {
                         linhas.Add($"{itemSimplificado.Descricao.PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}" + $"{itemSimplificado.ValorCalculado.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
                    }

                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.ParcelamentosReceber.Sum(x => x.ValorCalculado).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);
               }

               // TOTAL EM CAIXA is always printed. It is taken from conferenciaTurno.TotalEmCaixa,
               // not computed from the sections above.
               linhas.Add($"{"TOTAL EM CAIXA".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.TotalEmCaixa.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
               linhas.Add(_microSimboloSeparador);

               // espécies de recebimento
               if (conferenciaTurno.EspeciesRecebimento.Any(i => i.Diferenca != 0))
               {
                    // Entered when any kind has a nonzero Diferenca; otherwise the single fixed
                    // line below is printed. The heading is padded to a fixed 32 in both layouts,
                    // unlike the rows, which use espacamento.
                    linhas.Add("(Informado - Calculado) = Resultado".PreencherComCaractere(Direcao.Direita, 32, ' '));

                    // Each kind with a difference takes three lines: its description,
                    // DiferencaImpressoToText as supplied by the DTO, and a rule. Kinds with zero
                    // difference are skipped.
                    foreach (var item in conferenciaTurno.EspeciesRecebimento.Where(i => i.Diferenca != 0))
                    {
                         linhas.Add($"{item.Descricao.PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}");
                         linhas.Add($"{item.DiferencaImpressoToText.PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}");
                         linhas.Add(_simboloSeparador);
                    }

                    linhas.Add(_macroSimboloSeparador);

                    // The net sum of all differences picks the label. A positive sum prints
                    // "Sobra". A negative sum prints "Falta" with the value multiplied by -1 so it
                    // shows positive. Zero falls to "Total". Example: +10 and -4 give Sobra 6, -10
                    // and +4 give Falta 6, and +5 and -5 reach the last branch with Total 0 even
                    // though the block was entered.
                    if (conferenciaTurno.EspeciesRecebimento.Sum(i => i.Diferenca) > 0.0M)
                         linhas.Add($"{"Sobra".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.EspeciesRecebimento.Sum(i => i.Diferenca).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
                    else if (conferenciaTurno.EspeciesRecebimento.Sum(i => i.Diferenca) < 0.0M)
                         linhas.Add($"{"Falta".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{(conferenciaTurno.EspeciesRecebimento.Sum(i => i.Diferenca) * -1).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
                    else
                         linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.EspeciesRecebimento.Sum(i => i.Diferenca).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
               }
               else
               {
                    // Printed when every kind has zero difference, or when EspeciesRecebimento is
                    // empty, because Any on an empty sequence is false.
                    linhas.Add("Sem diferenca entre total informado e calculado");
               }

               // produtos vendidos
               if (conferenciaTurno.ItensVendidos.Any() && imprimirItensVendidosFechamentoTurno)
               {
                    // Products print only when there are items and
                    // imprimirItensVendidosFechamentoTurno is true. A blank line and a '*' rule
                    // open the block.
                    linhas.Add(_microSimboloSeparador);

                    linhas.Add(_macroSimboloSeparador);
                    linhas.Add("PRODUTOS VENDIDOS");

                    linhas.Add(_simboloSeparador);
                    // The heading text is spaced to line up with the row columns below for each
                    // layout.
                    linhas.Add(_isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros ? "Cód.   Descricao    Qtde   Valor" : "Cód.   Descrição            Qtde   Valor");

                    foreach (var item in conferenciaTurno.ItensVendidos)
                    {
                         if (_isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros)
                         {
                              // Compact row: the code goes through
                              // CopiarTextoDaDireitaParaEsquerda(6) and is padded to 6, followed
                              // by a space. The description is cut and padded to 9, then quantity
                              // and value are each right-aligned in 8, so 6+1+9+8+8 = 32. Long
                              // descriptions are truncated here, not wrapped.
                              linhas.Add($"{item.Codigo.CopiarTextoDaDireitaParaEsquerda(6).PreencherComCaractere(Direcao.Esquerda, 6, ' ')} " +
                                         $"{item.Descricao.CopiarTexto(0, 9).PadRight(9)}" +
                                         $"{item.Quantidade.FormatarCampoValor(3).PadLeft(8)}" +
                                         $"{item.Valor.FormatarCampoValor().PadLeft(8)}");
                         }
                         else
                         {
                              // The normal layout wraps instead of truncating.
                              // QuebrarStringEmPartes(17) splits the description. The first part
                              // shares a line with the code, quantity and value, 6+1+17+8+8 = 40,
                              // and each further part gets a line of its own.
                              var linhasDescricao = item.Descricao.QuebrarStringEmPartes(17);

                              // i marks the first part, which is the only one carrying code,
                              // quantity and value. If QuebrarStringEmPartes returns no parts, the
                              // item adds no line at all.
                              var i = 0;
                              foreach (var linhaDescricao in linhasDescricao)
                              {
                                   if (i == 0)
                                   {
                                        linhas.Add($"{item.Codigo.CopiarTextoDaDireitaParaEsquerda(6).PreencherComCaractere(Direcao.Esquerda, 6, ' ')} " +
                                                   $"{linhaDescricao.PadRight(17)}" +
                                                   $"{item.Quantidade.FormatarCampoValor(3).PadLeft(8)}" +
                                                   $"{item.Valor.FormatarCampoValor().PadLeft(8)}");
                                   }
                                   else
                                   {
                                        // Seven spaces equal the 6-column code plus its separating
                                        // space, so continuation text sits under the description
                                        // column.
                                        linhas.Add($"{string.Empty.PreencherComCaractere(Direcao.Esquerda, 7, ' ')}" +
                                                   $"{linhaDescricao.PadRight(17)}");
                                   }

                                   i++;
                              }
                         }
                    }

                    linhas.Add(_simboloSeparador);

                    // The total sums Valor over all items, whatever happened to their
                    // descriptions.
                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.ItensVendidos.Sum(i => i.Valor).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
               }

               // Produtos de Combustíveis
               if (conferenciaTurno.Abastecimentos.Any())
               {
                    // Vendas por bico
                    linhas.Add(_microSimboloSeparador);

                    // The fuel block prints whenever any Abastecimentos entry exists, even when
                    // all of them are calibrations. It always emits all three sub-reports: by
                    // nozzle, by fuel type, and calibrations. Any of them can have no rows and
                    // zero totals.
                    linhas.Add(_macroSimboloSeparador);
                    linhas.Add("VENDAS DE COMBUSTÍVEIS POR BICO");

                    linhas.Add(_simboloSeparador);
                    linhas.Add(_isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros ? "Bico Combust.   Litragem   Valor" : "Bico Combustível        Litragem   Valor");

                    // Calibration fills (Afericao) are excluded. The rest are grouped by the
                    // (NumeroBico, Descricao) pair, with Quantidade and Valor summed, and sorted
                    // by nozzle number. Tuple keys compare by value, so equal pairs merge, while
                    // one nozzle recorded under two descriptions yields two rows. ToList
                    // materializes the groups once for both the rows and the totals.
                    var linhasAbastecimentoPorBico = conferenciaTurno.Abastecimentos.Where(i => !i.Afericao).GroupBy(item => new Tuple<int, string>(item.NumeroBico, item.Descricao), item => item).Select(group => new { group.Key.Item1, group.Key.Item2, Quantidade = group.Sum(x => x.Quantidade), Valor = group.Sum(x => x.Valor) }).OrderBy(x => x.Item1).ToList();

                    foreach (var item in linhasAbastecimentoPorBico)
                    {
                         if (_isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros)
                         {
                              // The nozzle uses the custom format 000, so 7 prints as "007" and
                              // 1234 stays "1234". The description is cut to 11 and padded to 12,
                              // leaving at least one space before the quantity. Widths 3+1+12+8+8
                              // = 32.
                              linhas.Add($"{item.Item1:000} " +
                                         $"{item.Item2.CopiarTexto(0, 11).PadRight(12)}" +
                                         $"{item.Quantidade.FormatarCampoValor(3).PadLeft(8)}" +
                                         $"{item.Valor.FormatarCampoValor().PadLeft(8)}");
                         }
                         else
                         {
                              // The normal layout cuts the description to 19 and pads it to 20:
                              // 3+1+20+8+8 = 40.
                              linhas.Add($"{item.Item1:000} " +
                                         $"{item.Item2.CopiarTexto(0, 19).PadRight(20)}" +
                                         $"{item.Quantidade.FormatarCampoValor(3).PadLeft(8)}" +
                                         $"{item.Valor.FormatarCampoValor().PadLeft(8)}");
                         }
                    }

                    linhas.Add(_simboloSeparador);

                    // Totals come from the grouped list and cover every non-calibration fill.
                    // Litres use FormatarCampoValor(3), the same call as the quantity column.
                    linhas.Add($"{"Total Litros".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{linhasAbastecimentoPorBico.Sum(i => i.Quantidade).FormatarCampoValor(3).PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
                    linhas.Add($"{"Total Valores".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{linhasAbastecimentoPorBico.Sum(i => i.Valor).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);

                    // vendas por tipo de combustível
                    linhas.Add(_macroSimboloSeparador);
                    // The same sales regrouped by fuel description alone, so all nozzles
                    // dispensing one fuel merge into a single row.
                    linhas.Add("VENDAS DE COMBUSTÍVEIS POR TIPO");

                    linhas.Add(_simboloSeparador);
                    linhas.Add(_isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros ? "Combustível     Litragem   Valor" : "Combustível             Litragem   Valor");

                    // There is no OrderBy here, so rows follow the order in which each description
                    // first appears in Abastecimentos, as LINQ to Objects GroupBy keeps it. The
                    // one-element Tuple<string> key compares by value like a plain string.
                    var linhasAbastecimentoPorCombustivel = conferenciaTurno.Abastecimentos.Where(i => !i.Afericao).GroupBy(item => new Tuple<string>(item.Descricao), item => item).Select(group => new { group.Key.Item1, Quantidade = group.Sum(x => x.Quantidade), Valor = group.Sum(x => x.Valor) }).ToList();

                    foreach (var item in linhasAbastecimentoPorCombustivel)
                    {
                         if (_isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros)
                         {
                              // Compact width 16+8+8 = 32. The normal branch uses 24+8+8 = 40.
                              linhas.Add($"{item.Item1.CopiarTexto(0, 15).PadRight(16)}" +
                                         $"{item.Quantidade.FormatarCampoValor(3).PadLeft(8)}" +
                                         $"{item.Valor.FormatarCampoValor().PadLeft(8)}");
                         }
                         else
                         {
                              linhas.Add($"{item.Item1.CopiarTexto(0, 23).PadRight(24)}" +
                                         $"{item.Quantidade.FormatarCampoValor(3).PadLeft(8)}" +
                                         $"{item.Valor.FormatarCampoValor().PadLeft(8)}");
                         }
                    }

                    linhas.Add(_simboloSeparador);

                    // These totals cover the same non-calibration fills as the by-nozzle totals,
                    // so the two pairs of figures match.
                    linhas.Add($"{"Total Litros".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{linhasAbastecimentoPorCombustivel.Sum(i => i.Quantidade).FormatarCampoValor(3).PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
                    linhas.Add($"{"Total Valores".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{linhasAbastecimentoPorCombustivel.Sum(i => i.Valor).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);

                    // aferições
                    linhas.Add(_macroSimboloSeparador);
                    // Calibrations are listed apart, so their volume and value stay out of the
                    // sales totals above.
                    linhas.Add("AFERIÇÕES");

                    linhas.Add(_simboloSeparador);
                    linhas.Add(_isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros ? "Combustível     Litragem   Valor" : "Combustível             Litragem   Valor");

                    // Only fills with Afericao true, grouped by description with no ordering, in
                    // the same way as the by-type list.
                    var linhasAferidosPorCombustivel = conferenciaTurno.Abastecimentos.Where(i => i.Afericao).GroupBy(item => new Tuple<string>(item.Descricao), item => item).Select(group => new { group.Key.Item1, Quantidade = group.Sum(x => x.Quantidade), Valor = group.Sum(x => x.Valor) }).ToList();

                    foreach (var item in linhasAferidosPorCombustivel)
                    {
                         if (_isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros)
                         {
                              linhas.Add($"{item.Item1.CopiarTexto(0, 15).PadRight(16)}" +
                                         $"{item.Quantidade.FormatarCampoValor(3).PadLeft(8)}" +
                                         $"{item.Valor.FormatarCampoValor().PadLeft(8)}");
                         }
                         else
                         {
                              linhas.Add($"{item.Item1.CopiarTexto(0, 23).PadRight(24)}" +
                                         $"{item.Quantidade.FormatarCampoValor(3).PadLeft(8)}" +
                                         $"{item.Valor.FormatarCampoValor().PadLeft(8)}");
                         }
                    }

                    linhas.Add(_simboloSeparador);

                    // The calibration totals have no trailing blank line; the next section adds
                    // its own before its content.
                    linhas.Add($"{"Total Litros".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{linhasAferidosPorCombustivel.Sum(i => i.Quantidade).FormatarCampoValor(3).PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
                    linhas.Add($"{"Total Valores".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{linhasAferidosPorCombustivel.Sum(i => i.Valor).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
               }

               // encerrantes
               if (conferenciaTurno.EncerrantesToText.Any())
               {
                    // Meter-closing lines come pre-formatted in EncerrantesToText and are added as
                    // they are, without padding or truncation here.
                    linhas.Add(_microSimboloSeparador);

                    linhas.Add(_macroSimboloSeparador);

                    linhas.AddRange(conferenciaTurno.EncerrantesToText);
               }

               // retorno
               return linhas;
          }

          /// <summary>
          /// Builds the shift summary. After a header with the user and times come conditional
          /// sections for cancellations, discounts, extra charges, sales by origin, cash sales,
          /// credit sales, accounts received and paid. Then come the optional listings of credit
          /// customers, products and manual entries, each gated by its own flag, and a closing
          /// TOTAL* line. turnoDto, its Usuario and Fechamento, conferenciaTurno and its nested
          /// totals must be non-null, and its collections must be non-null for Any.
          /// </summary>
          public virtual IEnumerable<string> ObterRelatorioResumoFechamentoDeTurno(TurnoDto turnoDto, ConferenciaTurnoSinteticoDto conferenciaTurno, bool imprimirItens, bool imprimirMovimentacoesPrazo, bool imprimirLancamentosManuais)
          {
               // Half-width for the label/value rows, as in the check report: 16 compact, 20
               // normal.
               var espacamento = _isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros ? 16 : 20;

               // cabeçalho
               var linhas = new List<string>
                                        {
                                             _macroSimboloSeparador,
                                             "RESUMO DE TURNO",
                                             _simboloSeparador
                                        };

               // The name is cut to 23 in both layouts, unlike the declared-closing report, which
               // uses 31 in the normal layout.
               linhas.AddRange(new List<string>
                                        {
                                             $"Usuario: {turnoDto.Usuario.Nome.RemoverAcentos().CopiarTexto(23)}",
                                             $"Abertura: {turnoDto.DataHoraAbertura:dd/MM/yyyy HH:mm:ss}",
                                             $"Fechamento: {turnoDto.Fechamento.DataHoraFechamento:dd/MM/yyyy HH:mm:ss}",
                                             _simboloSeparador
                                        });

               // Shown only when Quantidade is above zero. The layout matches the cancellation
               // block of the check report.
               if (conferenciaTurno.TotalCanceladasTurno.Quantidade > 0)
               {
                    linhas.Add("Total de cancelamentos");
                    linhas.Add(_simboloSeparador);

                    linhas.Add($"{"Quantidade".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.TotalCanceladasTurno.Quantidade.ToString().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
                    linhas.Add($"{"Total Bruto".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.TotalCanceladasTurno.TotalBruto.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
                    linhas.Add($"{"Total Líquido".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.TotalCanceladasTurno.TotalLiquido.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);
               }

               // Discounts print only when the applied discount total is above zero. A single
               // total row is shown, with no per-item detail.
               if (conferenciaTurno.TotalDescontoAplicado.TotalDesconto > 0.0M)
               {
                    linhas.Add("Total de descontos");
                    linhas.Add(_simboloSeparador);

                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.TotalDescontoAplicado.TotalDesconto.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);
               }

               // Extra charges follow the same positive-only rule as discounts.
               if (conferenciaTurno.TotalOutrasDespesasAplicado.TotalOutrasDespesas > 0.0M)
               {
                    linhas.Add("Total de outras despesas (acréscimos)");
                    linhas.Add(_simboloSeparador);

                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.TotalOutrasDespesasAplicado.TotalOutrasDespesas.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);
               }

               // Sales by origin: one row per type, a rule, then the sum of ValorCalculado.
               if (conferenciaTurno.MovimentacoesPorTipo.Any())
               {
                    linhas.Add("Total das vendas por origem");
                    linhas.Add(_simboloSeparador);

                    linhas.AddRange(conferenciaTurno.MovimentacoesPorTipo.Select(x => $"{x.Descricao.PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}" + $"{x.ValorCalculado.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}"));

                    linhas.Add(_simboloSeparador);

                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.MovimentacoesPorTipo.Sum(x => x.ValorCalculado).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);
               }

               if (conferenciaTurno.RecebimentosDeMovimentacoesAVista.Any())
               {
                    // Cash sales here have no card or wallet subtotals and no rule before the
                    // total, unlike the check report.
                    linhas.Add("Vendido à vista");
                    linhas.Add(_simboloSeparador);

                    foreach (var item in conferenciaTurno.RecebimentosDeMovimentacoesAVista)
                    {
                         linhas.Add($"{item.Descricao.PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}" + $"{item.ValorCalculado.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
                    }

                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.RecebimentosDeMovimentacoesAVista.Sum(x => x.ValorCalculado).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);
               }

               if (conferenciaTurno.ParcelamentosReceber.Any())
               {
                    // Credit sales by kind, laid out like the cash sales above.
                    linhas.Add("Vendido a prazo");
                    linhas.Add(_simboloSeparador);

                    foreach (var item in conferenciaTurno.ParcelamentosReceber)
                    {
                         linhas.Add($"{item.Descricao.PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}" + $"{item.ValorCalculado.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
                    }

                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.ParcelamentosReceber.Sum(x => x.ValorCalculado).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);
               }

               if (conferenciaTurno.Recebimentos.Any())
               {
                    // Accounts received and paid each list their items with a rule and a
                    // recomputed total.
                    linhas.Add("Contas recebidas");
                    linhas.Add(_simboloSeparador);

                    linhas.AddRange(conferenciaTurno.Recebimentos.Select(x => $"{x.Descricao.PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}" + $"{x.ValorCalculado.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}"));

                    linhas.Add(_simboloSeparador);

                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.Recebimentos.Sum(x => x.ValorCalculado).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);
               }

               if (conferenciaTurno.Pagamentos.Any())
               {
                    linhas.Add("Contas pagas");
                    linhas.Add(_simboloSeparador);

                    linhas.AddRange(conferenciaTurno.Pagamentos.Select(x => $"{x.Descricao.PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}" + $"{x.ValorCalculado.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}"));

                    linhas.Add(_simboloSeparador);

                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.Pagamentos.Sum(x => x.ValorCalculado).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");

                    linhas.Add(_microSimboloSeparador);
               }

               // The credit-customer list needs both items and imprimirMovimentacoesPrazo.
               if (conferenciaTurno.MovimentacoesAPrazo.Any() && imprimirMovimentacoesPrazo)
               {
                    linhas.Add(_microSimboloSeparador);

                    linhas.Add(_macroSimboloSeparador);
                    linhas.Add("CLIENTES QUE COMPRARAM A PRAZO");

                    linhas.Add(_simboloSeparador);
                    linhas.Add(_isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros ? "Número Pessoa              Parc." : "Número Pessoa                      Parc.");

                    foreach (var item in conferenciaTurno.MovimentacoesAPrazo)
                    {
                         if (_isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros)
                         {
                              // Numero is formatted as six zero-padded digits followed by a space,
                              // 7 columns. Pessoa is cut and padded to 19, and NumeroParcelas is
                              // padded right to 4, so 7+19+4 = 30 in the compact layout.
                              linhas.Add($"{string.Format("{0:000000} ", item.Numero)}" +
                                         $"{item.Pessoa.CopiarTexto(0, 19).PadRight(19)}" +
                                         $"{item.NumeroParcelas.ToString().PreencherComCaractere(Direcao.Direita, 4, ' ')}");
                         }
                         else
                         {
                              // Normal layout: 7+27+4 = 38, with Pessoa cut and padded to 27.
                              linhas.Add($"{string.Format("{0:000000} ", item.Numero)}" +
                                         $"{item.Pessoa.CopiarTexto(0, 27).PadRight(27)}" +
                                         $"{item.NumeroParcelas.ToString().PreencherComCaractere(Direcao.Direita, 4, ' ')}");
                         }
                    }

                    linhas.Add(_simboloSeparador);

                    // The total sums each movement's Total, a figure that is not shown on the rows
                    // themselves.
                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.MovimentacoesAPrazo.Sum(x => x.Total).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
               }

               // Product listing identical to the check report's, gated by imprimirItens.
               if (conferenciaTurno.ItensVendidos.Any() && imprimirItens)
               {
                    linhas.Add(_microSimboloSeparador);

                    linhas.Add(_macroSimboloSeparador);
                    linhas.Add("PRODUTOS VENDIDOS");

                    linhas.Add(_simboloSeparador);
                    linhas.Add(_isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros ? "Cód.   Descricao    Qtde   Valor" : "Cód.   Descrição            Qtde   Valor");

                    foreach (var item in conferenciaTurno.ItensVendidos)
                    {
                         if (_isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros)
                         {
                              linhas.Add($"{item.Codigo.CopiarTextoDaDireitaParaEsquerda(6).PreencherComCaractere(Direcao.Esquerda, 6, ' ')} " +
                                         $"{item.Descricao.CopiarTexto(0, 9).PadRight(9)}" +
                                         $"{item.Quantidade.FormatarCampoValor(3).PadLeft(8)}" +
                                         $"{item.Valor.FormatarCampoValor().PadLeft(8)}");
                         }
                         else
                         {
                              // Same wrapping as in the check report: the first part shares its
                              // line with the code, quantity and value, and the others are
                              // indented by 7 spaces.
                              var linhasDescricao = item.Descricao.QuebrarStringEmPartes(17);

                              var i = 0;
                              foreach (var linhaDescricao in linhasDescricao)
                              {
                                   if (i == 0)
                                   {
                                        linhas.Add($"{item.Codigo.CopiarTextoDaDireitaParaEsquerda(6).PreencherComCaractere(Direcao.Esquerda, 6, ' ')} " +
                                                   $"{linhaDescricao.PadRight(17)}" +
                                                   $"{item.Quantidade.FormatarCampoValor(3).PadLeft(8)}" +
                                                   $"{item.Valor.FormatarCampoValor().PadLeft(8)}");
                                   }
                                   else
                                   {
                                        linhas.Add($"{string.Empty.PreencherComCaractere(Direcao.Esquerda, 7, ' ')}" +
                                                   $"{linhaDescricao.PadRight(17)}");
                                   }

                                   i++;
                              }
                         }
                    }

                    linhas.Add(_simboloSeparador);

                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.ItensVendidos.Sum(x => x.Valor).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
               }

               // Manual cash entries need both items and imprimirLancamentosManuais.
               if (conferenciaTurno.LancamentosManuais.Any() && imprimirLancamentosManuais)
               {
                    linhas.Add(_microSimboloSeparador);

                    linhas.Add(_macroSimboloSeparador);
                    linhas.Add("LANC. MANUAIS NO CAIXA");

                    linhas.Add(_simboloSeparador);
                    linhas.Add(_isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros ? "Hora  Descricao            Valor" : "Hora  Descricao                    Valor");

                    foreach (var item in conferenciaTurno.LancamentosManuais)
                    {
                         if (_isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros)
                         {
                              // The time is formatted as HH:mm plus a space, 6 columns. The
                              // description is cut to 16 and padded to 17. PadLeft(6) only sets a
                              // minimum, so longer values extend the line beyond 6+17+6 = 29.
                              linhas.Add($"{string.Format("{0:HH:mm} ", item.DataHoraCompetencia)}" +
                                         $"{item.Descricao.CopiarTexto(0, 16).PadRight(17)}" +
                                         $"{item.Valor.FormatarCampoValor().PadLeft(6)}");
                         }
                         else
                         {
                              // The normal layout cuts the description to 24 and pads it to 25:
                              // 6+25+6 = 37 at minimum.
                              linhas.Add($"{string.Format("{0:HH:mm} ", item.DataHoraCompetencia)}" +
                                         $"{item.Descricao.CopiarTexto(0, 24).PadRight(25)}" +
                                         $"{item.Valor.FormatarCampoValor().PadLeft(6)}");
                         }
                    }

                    linhas.Add(_simboloSeparador);
                    linhas.Add($"{"Total".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}{conferenciaTurno.LancamentosManuais.Sum(x => x.Valor).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}");
               }

               linhas.Add(_microSimboloSeparador);
               linhas.Add(_macroSimboloSeparador);
               // What TOTAL* shows depends on imprimirLancamentosManuais. When it is true,
               // TotalEmCaixa prints as given. When it is false, the sum of LancamentosManuais
               // Valor is subtracted. Example: TotalEmCaixa 500 with manual entries of 30 and 20
               // prints 500 or 450. With no manual entries the sum is 0 and both cases match.
               linhas.Add($"{"TOTAL*".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}" +
                          (imprimirLancamentosManuais ? $"{conferenciaTurno.TotalEmCaixa.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}" : $"{(conferenciaTurno.TotalEmCaixa - conferenciaTurno.LancamentosManuais.Sum(x => x.Valor)).FormatarCampoValor().PreencherComCaractere(Direcao.Direita, espacamento, ' ')}"));

               // The footnote names the formula that matches the TOTAL* branch just chosen.
               linhas.Add(imprimirLancamentosManuais ? $"{"*A vista+Manual+Recebidas-Pagas".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}" : $"{"*A vista+Recebidas-Pagas".PreencherComCaractere(Direcao.Esquerda, espacamento, ' ')}");
               linhas.Add(_microSimboloSeparador);

               // retorno
               return linhas;
          }

          /// <summary>
          /// Builds the slip for a cash supply or withdrawal. The title comes from the caller and
          /// the timestamp is DateTime.Now, read when the list is built. The slip holds the user,
          /// the value and an optional note, framed by '*' rules.
          /// </summary>
          public virtual IEnumerable<string> RetornarImpressoSuprimentoSangria(decimal valor, string titulo, string observacao, string nomeUsuario)
          {
               var linhas = new List<string>
                {
                    _macroSimboloSeparador
                };

               // The compact branch cuts the name to 23 and uses 16-column halves for the value
               // row.
               if (_isCinquentaESeisCinquentaESeteCinquentaEOitoMilimetros) // Compacto
               {
                    // When observacao is null or empty, an empty string still takes its place. The
                    // list therefore always has 10 entries: the opening rule plus these nine. The
                    // note is passed through RemoverAcentos but is not cut or wrapped, unlike the
                    // name.
                    linhas.AddRange(new List<string>
                                       {
                                            titulo,
                                            _simboloSeparador,
                                            $"Data/Hora: {DateTime.Now:dd/MM/yyyy HH:mm:ss}",
                                            $"Usuario: {nomeUsuario.RemoverAcentos().CopiarTexto(23)}",
                                            _simboloSeparador,
                                            $"{"VALOR".PreencherComCaractere(Direcao.Esquerda, 16, ' ')}{valor.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 16, ' ')}",
                                            _simboloSeparador,
                                            !string.IsNullOrEmpty(observacao) ? $"Observacao: {observacao.RemoverAcentos()}" : string.Empty,
                                            _macroSimboloSeparador
                                       }
                         );
               }
               else
               {
                    // The normal branch differs only in the name cutoff of 31 and the 20-column
                    // halves for the value row.
                    linhas.AddRange(new List<string>
                                       {   
                                            titulo,
                                            _simboloSeparador,
                                            $"Data/Hora: {DateTime.Now:dd/MM/yyyy HH:mm:ss}",
                                            $"Usuario: {nomeUsuario.RemoverAcentos().CopiarTexto(31)}",
                                            _simboloSeparador,
                                            $"{"VALOR".PreencherComCaractere(Direcao.Esquerda, 20, ' ')}{valor.FormatarCampoValor().PreencherComCaractere(Direcao.Direita, 20, ' ')}",
                                            _simboloSeparador,
                                            !string.IsNullOrEmpty(observacao) ? $"Observacao: {observacao.RemoverAcentos()}" : string.Empty,
                                            _macroSimboloSeparador
                                       }
                         );
               }

               // The caller receives the list as built. Nothing in this class sends it to a
               // printer.
               return linhas;
          }
          #endregion
     }
}
